/*
 * When the scene starts, replaces the English text_green image with the localized one. For the
 * codes DE, FR, ES and IT it needs both text_greenEN and text_green followed by the code, such as
 * text_greenIT, to be found; only then is the English Image turned off and the localized Image
 * turned on. If either object is missing, or the code is EN or unlisted, neither image changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DubiousGreenLocalizerScript : MonoBehaviour {
	void Start ()
	{
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		if (thePersistentScript1) {
			PersistentScript thePersistentScript = thePersistentScript1.GetComponent<PersistentScript> ();
			string theSystemLanguage;
			string theName = "text_green";
			theSystemLanguage = thePersistentScript.GetTheSystemLanguage ();
			if (!theSystemLanguage.Equals ("EN")) {
				if (theSystemLanguage.Equals ("DE") ||
					theSystemLanguage.Equals ("FR") ||
					theSystemLanguage.Equals ("ES") ||
					theSystemLanguage.Equals ("IT")) {
					GameObject fullDescription = GameObject.Find (theName + "EN");
					GameObject fullDescription2 = GameObject.Find (theName + theSystemLanguage);
					if (fullDescription2 && fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image> ();
						if (theOriginalImage) {
							theOriginalImage.enabled = false;
						}
						Image theOriginalImage2 = fullDescription2.GetComponent<Image> ();
						if (theOriginalImage2) {
							theOriginalImage2.enabled = true;
						}
					}
				}
			}
		}
	}
}
