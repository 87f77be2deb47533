/*
 * On touch platforms, sets this dialogue choice's highlight colour to its normal colour. It sets
 * the text to size 40 on tablets and 50 on other devices, with the same value as the best-fit
 * maximum, and sets the preferred height to 60. Requires Text, LayoutElement and Button components
 * on the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReformatDialogueChoiceForMobileScript : MonoBehaviour {
	
	private Text textSettings;
	private LayoutElement element;
	private Button b;
	private Selectable s;
	
	// Use this for initialization
	void Awake () {
		bool ReformatDialogueChoice = PersistentScript.TouchPlatform;
		if(ReformatDialogueChoice){
			textSettings = gameObject.GetComponent<Text>();
			element = gameObject.GetComponent<LayoutElement>();
			b = gameObject.GetComponent<Button>();
			ColorBlock cb = b.colors;
			cb.highlightedColor = cb.normalColor;
			b.colors = cb;
			
			if(PersistentScript.Tablet){
				textSettings.fontSize = 40;
				textSettings.resizeTextMaxSize = 40;
			
			}
			else{
				textSettings.fontSize = 50;
				textSettings.resizeTextMaxSize = 50;
			}
			element.preferredHeight = 60;
		}
	}
}
