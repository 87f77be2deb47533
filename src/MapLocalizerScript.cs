/*
 * On start, replaces the map's English label images with localized ones when PersistentScript
 * reports DE, FR, ES or IT. For each of the names Groat, Howls, Rogues and Vogel, it looks up
 * Label_<name>EN and Label_<name><lang>; for German Vogel these are Label_VogelEN and
 * Label_VogelDE. For EN or any other code, nothing is changed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml.Serialization;

public class MapLocalizerScript : MonoBehaviour 
{
	void Start()
	{
		GameObject thePersist = GameObject.FindGameObjectWithTag("PersistentTag");
		if (thePersist)
		{
			PersistentScript persistScript = thePersist.GetComponent<PersistentScript>();
			
			string lang = persistScript.GetTheSystemLanguage();
			
			if(!lang.Equals("EN"))
			{
				List<string> labelNames;
				labelNames = new List<string>()
				{
					"Groat",
					"Howls",
					"Rogues",
					"Vogel"
				};
				
				foreach(string currentLabelName in labelNames)
				{
					if(lang.Equals("DE") || lang.Equals("FR") || lang.Equals("ES") || lang.Equals("IT"))
					{
						Image ImageENDisable;   //Disable image
						Image ImageLanguange;   //Activate image
						
						GameObject ObjectImageENDisable = GameObject.Find("Label_" + currentLabelName + "EN");
						GameObject ObjectImageLanguage = GameObject.Find("Label_" + currentLabelName + lang);
						
						// A label is swapped only when both objects exist, so a missing localized
						// label leaves its English image showing. The English Image is disabled
						// and the localized one enabled, each only if present.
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
}
