using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CleanButtonMess : MonoBehaviour {

	public void Clean()
	{
		Button _UiButton = gameObject.GetComponent<Button>();
		if(_UiButton)
		{
			// OnPointerExit needs event data, so an empty PointerEventData on the current
			// EventSystem is passed in.
			PointerEventData ped = new PointerEventData(EventSystem.current); //to be able to set the argument of this call to something
				_UiButton.OnPointerExit(ped); //Outcommenting this makes it super lag for a moment when scrolling quickly
		}
	}

}
