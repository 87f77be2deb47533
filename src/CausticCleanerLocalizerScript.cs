/*
 * On start, swaps the text_caustic graphic from its English image to the one for the current
 * language. For DE, FR, ES or IT it finds text_causticEN and the object named text_caustic plus
 * the code, for example text_causticDE, and only when both are found disables the first Image and
 * enables the second. EN or any other code leaves the scene as it is, and GameObject.Find sees
 * only active objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class CausticCleanerLocalizerScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		if (thePersistentScript1) {
			PersistentScript thePersistentScript = thePersistentScript1.GetComponent<PersistentScript> ();
			string theSystemLanguage;
			string theName = "text_caustic";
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
