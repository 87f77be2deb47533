/*
 * On start, replaces the English text_tipple image with a localized one when PersistentScript
 * reports DE, FR, ES or IT. For FR, it looks up text_tippleEN and text_tippleFR. Only when both
 * exist does it disable the first object's Image and enable the second's. Any other language, or a
 * missing object, leaves the images as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class MisogynistLocalizerScript : MonoBehaviour 
{
	void Start()
	{
		GameObject thePersist = GameObject.FindGameObjectWithTag("PersistentTag");
		if (thePersist)
		{
			PersistentScript persistScript = thePersist.GetComponent<PersistentScript>();
			
			string lang;
			string labelName = "text_tipple";
			lang = persistScript.GetTheSystemLanguage();
			
			if(!lang.Equals("EN"))
			{
				if(lang.Equals("DE") || lang.Equals("FR") || lang.Equals("ES") || lang.Equals("IT"))
				{
					Image ImageENDisable;   //Disable image
					Image ImageLanguange;   //Activate image
					
					GameObject ObjectImageENDisable = GameObject.Find(labelName + "EN");
					GameObject ObjectImageLanguage = GameObject.Find(labelName + lang);
					
					if(ObjectImageLanguage && ObjectImageENDisable)
					{
						ImageENDisable = ObjectImageENDisable.GetComponent<Image>();
						if (ImageENDisable)
						{
							ImageENDisable.enabled = false;
						}
						
						ImageLanguange = ObjectImageLanguage.GetComponent<Image>();
						if (ImageLanguange)
						{
							ImageLanguange.enabled = true;
						}
					}
				}
			}
		}
	}
}
