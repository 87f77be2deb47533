/*
 * At scene start, swaps a sign image for the system language. For German, French, Spanish or
 * Italian it hides the Image on text_souseEN and shows the one on the matching localized object.
 * English, other languages, a missing persistent object or either missing text object leave the
 * images unchanged.
 */
using UnityEngine; //Unity
using System; //C#
using System.Collections; //Collections
using System.Collections.Generic; //Generic Collections

public class SouseLocalizerScript : MonoBehaviour {
    void Start() {
        GameObject persistentObject = GameObject.FindGameObjectWithTag("PersistentTag");
        if (persistentObject) {
            //Find the object that persists throughout the game.
            PersistentScript persistentScript = persistentObject.GetComponent<PersistentScript>();
            string systemLanguage;
            string objectName = "text_souse";

            //Find out system language.
            systemLanguage = persistentScript.GetTheSystemLanguage();

            if (!systemLanguage.Equals("EN")) {
                if (systemLanguage.Equals("DE") ||
                    systemLanguage.Equals("FR") ||
                    systemLanguage.Equals("ES") ||
                    systemLanguage.Equals("IT")) {
                    GameObject textObject = GameObject.Find(objectName + "EN");
                    // The target name is the base name plus the code; for example, DE looks up
                    // text_souseDE.
                    GameObject textToEnable = GameObject.Find(objectName + systemLanguage);

                    if (textToEnable && textObject) {
                        UnityEngine.UI.Image image;

                        // Each Image is toggled only if present, so the two objects are handled
                        // independently.
                        image = textObject.GetComponent<UnityEngine.UI.Image>();
                        if (image) {
                            image.enabled = false;
                        }

                        image = textToEnable.GetComponent<UnityEngine.UI.Image>();
                        if (image) {
                            image.enabled = true;
                        }
                    }
                }
            }
        }
    }
}
