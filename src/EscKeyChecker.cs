/*
 * On keyboard platforms, the first Escape press activates this object once. A UI Button gets its
 * onClick invoked; otherwise an ObjectInteractive receives a synthetic touch at the object's
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EscKeyChecker : MonoBehaviour {

	private bool enabled;
	private bool caught;

	void Start () 
	{
		if(PersistentScript.KeyboardPlatform)
		{
			enabled = true;
		}
	}
	
	void Update () 
	{
		if(enabled && !caught)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Set before dispatch, so every later Escape press is ignored for the life of this
				// component.
				caught = true;
				
				Button _Button = gameObject.GetComponent<Button>();
				if(_Button)
				{
					_Button.onClick.Invoke();
				}
				else
				{
					ObjectInteractive _ObjectInteractive = gameObject.GetComponent<ObjectInteractive>();
					if(_ObjectInteractive)
					{
						PositionAndNameEventArgs _PanA = new PositionAndNameEventArgs();
						_PanA.Name = gameObject.name;
						_PanA.ButtonPressed = true;
						_PanA.ContinuousCoordinates = true;
						// The synthetic hit carries only a point; all other RaycastHit fields keep
						// their defaults.
						RaycastHit temphit = new RaycastHit();
						temphit.point = gameObject.transform.position;
						
						_ObjectInteractive.Touched(temphit,_PanA);
					}

					
				}
			}
		}
	}
}
