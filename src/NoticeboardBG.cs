/*
 * Noticeboard background. Start swaps in the localized backdrop and then restores the cleaning
 * state: either the dirt stays hidden with both notices shown, or a pending cloth use is replayed
 * through NoticeboardDirtScript.
 */
using UnityEngine;

public class NoticeboardBG : BackgroundClassInteractive
{
	void Start()
	{
		string language = theAppInfos.GetTheSystemLanguage();
		// Only DE, ES, FR and IT swap the backdrop; any other language code keeps BackgroundEN.
		if(!language.Equals("EN"))
		{
			if(language.Equals("DE"))
			{
				MakeInvisible("BackgroundEN", true);
				MakeVisible("BackgroundDE");
			}
			else if(language.Equals("ES"))
			{
				MakeInvisible("BackgroundEN", true);
				MakeVisible("BackgroundES");
			}
			else if(language.Equals("FR"))
			{
				MakeInvisible("BackgroundEN", true);
				MakeVisible("BackgroundFR");
			}
			else if(language.Equals("IT"))
			{
				MakeInvisible("BackgroundEN", true);
				MakeVisible("BackgroundIT");
			}
		}	

		if(GetFlag("DirtIsInvisible"))
		{
			MakeInvisible("Dirt", true);
			MakeVisible("Notice");
			MakeVisible("Endorsement");
		}
		else
		{
			// If Flag isn't set, still check if we just used the cloth for the dirt
			if(GetFlag("usedWithCloth"))
			{
				// The flag is cleared before the replay so that the cloth scene runs only once.
				// The replay sets DirtIsInvisible, so later loads take the first branch.
				SetFlag("usedWithCloth", false);
				GameObject dirt = theCalls.GameObjectFind("Dirt");
				if(dirt)
				{
					NoticeboardDirtScript dirtScript = dirt.GetComponent<NoticeboardDirtScript>();
					if(dirtScript)
					{
						dirtScript.InteractInventoryNow("Cloth");
					}
				}
			}
		}
	}
}
