/*
 * Makes this object the EventSystem's selected object on Start and on every OnEnable; with
 * CheckForJoysticks set, it does so only when NCConsoleInputModule reports joysticks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
  
  
public class MakeButtonActive : MonoBehaviour
{	//used in settings menu to have default button selected already

	public bool CheckForJoysticks;
  
    void Start ()
    {
		if(CheckForJoysticks)
		{
			if(NCConsoleInputModule.JoysticksFound())
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}else
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
    }
	
	/// <summary>
	/// OnEnable runs before Start on first activation, so selection is set twice then; each later
	/// re-enable sets it again.
	/// </summary>
	public void OnEnable()
    {
		if(CheckForJoysticks)
		{
			if(NCConsoleInputModule.JoysticksFound())
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}else
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
    }
}
