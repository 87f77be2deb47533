/*
 * At scene start, swaps a sign image for the system language. For German, Spanish or Italian it
 * hides the Image on text_sourEN and shows the one on text_sour plus the language code. English,
 * any other language, a missing persistent object or a missing text object leaves both images as
 * they are.
 */
using UnityEngine; //Unity
using System; //C#
using System.Collections; //Collections
using System.Collections.Generic; //Generic Collections

public class SourJimLocalizerScript : MonoBehaviour {
    void Start() {
        GameObject persistentObject = GameObject.FindGameObjectWithTag("PersistentTag");
        if (persistentObject) {
            //Find the object that persists throughout the game.
            PersistentScript persistentScript = persistentObject.GetComponent<PersistentScript>();
            string systemLanguage;
            string objectName = "text_sour";

            //Find out system language.
            systemLanguage = persistentScript.GetTheSystemLanguage();

            if (!systemLanguage.Equals("EN")) {
                // French is not in this list, so a French system keeps the English image.
                if (systemLanguage.Equals("DE") ||
                    systemLanguage.Equals("ES") ||
                    systemLanguage.Equals("IT")) {
                    GameObject textObject = GameObject.Find(objectName + "EN");
                    GameObject textToEnable = GameObject.Find(objectName + systemLanguage);

                    if (textToEnable && textObject) {
                        UnityEngine.UI.Image image;

                        // Each Image is toggled only if it is present, so a missing component on
                        // one object does not stop the other from changing.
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
