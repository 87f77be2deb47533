/*
 * On touch platforms, changes the colours of each direct child Button. Its pressed colour becomes
 * the former highlight colour, and its highlight colour becomes its normal colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReformatChildButtonsForMobileScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(PersistentScript.TouchPlatform){
			foreach (Transform childTransform in transform){
				Button b = childTransform.GetComponent<Button>();
				if(b){
					ColorBlock cb = b.colors;
					cb.pressedColor = cb.highlightedColor;
					cb.highlightedColor = cb.normalColor;
					b.colors = cb;
				}
				
			}
		}
	}
}
