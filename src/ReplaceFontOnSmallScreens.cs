/*
 * On mobile platforms with a very small screen, replaces this object's Text font with
 * replacementFont when both are present.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaceFontOnSmallScreens : MonoBehaviour {

	public Font replacementFont;

	// Use this for initialization
	void Start () {
		if(PersistentScript.MobilePlatform && PersistentScript.VerySmallScreen){
			Text t = gameObject.GetComponent<Text>();
			if(t && replacementFont){
				t.font = replacementFont;
			}
		}
	}
}
