using UnityEngine;
using UnityEngine.UI;

public class MenuButtonDisabler : MonoBehaviour {

	private Button theB;
	// Use this for initialization
	void Start () {
		theB = gameObject.GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(theB)
		{
			bool anyblock = BackgroundEventsClass.AnythingIsBlocked();
			
			// interactable is written only when it changes, and the button follows the blocked
			// state every frame.
			if(anyblock)
			{
				if(theB.IsInteractable())
				{
					theB.interactable = false;
				}
			}
			else
			{
				if(!theB.IsInteractable())
				{
					theB.interactable = true;
				}
			}
		}
	}
}
