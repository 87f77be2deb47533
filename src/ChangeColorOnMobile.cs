/*
 * On touch platforms, replaces the normal color of this object's UI Button with ToChangeTo at
 * start.
 */
using UnityEngine;

public class ChangeColorOnMobile : MonoBehaviour {

	public Color ToChangeTo;

	void Start () 
	{
		bool MobilePlatform = PersistentScript.TouchPlatform;
		if(MobilePlatform)
		{
			UnityEngine.UI.Button _UiButton = gameObject.GetComponent<UnityEngine.UI.Button>();
			if(_UiButton)
			{
				// ColorBlock is a struct, so the copy is edited and then assigned back.
				UnityEngine.UI.ColorBlock MyColors = _UiButton.colors;
				MyColors.normalColor = ToChangeTo;
				_UiButton.colors = MyColors;
			}
		}
	}
}
