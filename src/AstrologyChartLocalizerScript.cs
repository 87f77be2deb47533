/*
 * Swaps the English graphic text of the astrology chart for a localized one when the scene starts.
 * It reads the language code from the PersistentScript on the object tagged PersistentTag. For DE,
 * FR, ES or IT it disables the Image on the object whose name ends in En and enables the Image on
 * the object with the matching suffix. With EN, any other code, or no tagged object, nothing is
 * changed, so the images keep the state the scene gives them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AstrologyChartLocalizerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		 GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		if (thePersistentScript1) {
			PersistentScript thePersistentScript = thePersistentScript1.GetComponent<PersistentScript>();
			string theSystemLanguage = thePersistentScript.GetTheSystemLanguage();
			// Equals is case-sensitive, so a lowercase code such as "de" takes no branch and
			// leaves the English image showing.
			if(!theSystemLanguage.Equals("EN")) {
				if(theSystemLanguage.Equals("DE")) {
					// GameObject.Find only returns active objects, so both named objects must be
					// active in the scene; only their Image components are toggled, and a missing
					// object or Image just skips its own step.
					GameObject fullDescription = GameObject.Find("Aye Ching Graphic Text En");
					if(fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image>();
						if (theOriginalImage) {
							theOriginalImage.enabled = false;
						}
					}
					GameObject fullDescription2 = GameObject.Find("Aye Ching Graphic Text De");
					if(fullDescription2) {
						Image theOriginalImage2 = fullDescription2.GetComponent<Image>();
						if( theOriginalImage2 ) {
							theOriginalImage2.enabled = true;
						}
					}
				} else if(theSystemLanguage.Equals ("FR")) {
					// Every branch has the same shape with a different suffix; supporting another
					// language needs another branch and a scene object with that exact name.
					GameObject fullDescription = GameObject.Find("Aye Ching Graphic Text En");
					if(fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image>();
						if (theOriginalImage) {
							theOriginalImage.enabled = false;
						}
					}
					GameObject fullDescription2 = GameObject.Find("Aye Ching Graphic Text Fr");
					if(fullDescription2) {
						Image theOriginalImage2 = fullDescription2.GetComponent<Image>();
						if( theOriginalImage2 ) {
							theOriginalImage2.enabled = true;
						}
					}
				} else if(theSystemLanguage.Equals ("ES")) {
					GameObject fullDescription = GameObject.Find("Aye Ching Graphic Text En");
					if(fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image>();
						if (theOriginalImage) {
							theOriginalImage.enabled = false;
						}
					}
					GameObject fullDescription2 = GameObject.Find("Aye Ching Graphic Text Es");
					if(fullDescription2) {
						Image theOriginalImage2 = fullDescription2.GetComponent<Image>();
						if( theOriginalImage2 ) {
							theOriginalImage2.enabled = true;
						}
					}
				} else if(theSystemLanguage.Equals ("IT")) {
					GameObject fullDescription = GameObject.Find("Aye Ching Graphic Text En");
					if(fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image>();
						if (theOriginalImage) {
							theOriginalImage.enabled = false;
						}
					}
					GameObject fullDescription2 = GameObject.Find("Aye Ching Graphic Text It");
					if(fullDescription2) {
						Image theOriginalImage2 = fullDescription2.GetComponent<Image>();
						if( theOriginalImage2 ) {
							theOriginalImage2.enabled = true;
						}
					}
				}
			}
		}
		}
}
