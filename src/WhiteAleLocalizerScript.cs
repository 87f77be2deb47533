/*
 * At scene start, swaps a sign image for the system language. For German, French, Spanish or
 * Italian it hides the Image on text_aleEN and shows the one on text_ale plus the code. English,
 * other languages, a missing persistent object or either missing text object leave the images
 * unchanged.
 */
using UnityEngine; //Unity
using System; //C#
using System.Collections; //Collections
using System.Collections.Generic; //Generic Collections

public class WhiteAleLocalizerScript : MonoBehaviour {
    void Start() {
        GameObject persistentObject = GameObject.FindGameObjectWithTag("PersistentTag");
        if (persistentObject) {
            //Find the object that persists throughout the game.
            PersistentScript persistentScript = persistentObject.GetComponent<PersistentScript>();
            string systemLanguage;
            string objectName = "text_ale";

            //Find out system language.
            systemLanguage = persistentScript.GetTheSystemLanguage();

            if (!systemLanguage.Equals("EN")) {
                if (systemLanguage.Equals("DE") ||
                    systemLanguage.Equals("FR") ||
                    systemLanguage.Equals("ES") ||
                    systemLanguage.Equals("IT")) {
                    GameObject textObject = GameObject.Find(objectName + "EN");
                    // For example, FR looks up text_aleFR; if either object is not found, the swap
                    // is skipped.
                    GameObject textToEnable = GameObject.Find(objectName + systemLanguage);

                    if (textToEnable && textObject) {
                        UnityEngine.UI.Image image;

                        // Each Image is toggled only if present, so one missing component does not
                        // block the other.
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
