/*
 * When a game pad is active and was used recently, sets this dialogue choice's highlight colour to
 * its normal colour. The object must have a Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReformatDialogueChoiceForGamePad : MonoBehaviour {
	
	private Button b;
	
	// Use this for initialization
	void Awake () {
		if(PersistentScript.GamePadPlatform && NCConsoleInputModule.GamePadActive() && NCConsoleInputModule.RecentlyUsedPad()){
			b = gameObject.GetComponent<Button>();
			ColorBlock cb = b.colors;
			cb.highlightedColor = cb.normalColor;
			b.colors = cb;
			
		}
	}
}
