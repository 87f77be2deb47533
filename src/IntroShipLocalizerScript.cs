/*
 * Shows the localized ship sprite in the intro. For DE, ES, FR or IT, when both the English object
 * and the matching localized object are found, their SpriteRenderers are swapped. For any other
 * language the English ship stays visible.
 */
using UnityEngine;

public class IntroShipLocalizerScript : MonoBehaviour 
{
	GameObject image;
	GameObject imageEN;


	void Start () 
	{
		string lang = PersistentScript.GetStaticSystemLanguage();
		// GameObject.Find only returns active objects, so the ship objects must be active, with
		// only their renderers toggled.
		imageEN = GameObject.Find("ship_en");
		
		if(!lang.Equals("EN"))
		{
			if(lang.Equals("DE"))
			{
				image = GameObject.Find("ship_de");
				if(image && imageEN)
				{
				
					imageEN.GetComponent<SpriteRenderer>().enabled = false;
					image.GetComponent<SpriteRenderer>().enabled = true;
				}
			}else
			if(lang.Equals("ES"))
			{
				image = GameObject.Find("ship_es");
				if(image && imageEN)
				{
				
					imageEN.GetComponent<SpriteRenderer>().enabled = false;
					image.GetComponent<SpriteRenderer>().enabled = true;
				}
			}else
			if(lang.Equals("FR"))
			{
				image = GameObject.Find("ship_fr");
				if(image && imageEN)
				{
				
					imageEN.GetComponent<SpriteRenderer>().enabled = false;
					image.GetComponent<SpriteRenderer>().enabled = true;
				}
			}else
			if(lang.Equals("IT"))
			{
				image = GameObject.Find("ship_it");
				if(image && imageEN)
				{
				
					imageEN.GetComponent<SpriteRenderer>().enabled = false;
					image.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
	}

}
