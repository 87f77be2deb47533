/*
 * Activates the targets of every configuration matching the device's system language and
 * deactivates those of all others, then removes itself. If nothing was activated, the first
 * configuration's targets are switched on as the default, even if the loop had just deactivated
 * them.
 */
using UnityEngine;

public class LanguageObjectGroup : MonoBehaviour {

	[System.Serializable]
	public struct GameObjectLanguageSet
	{
		public SystemLanguage Setting;
		public GameObject[] Targets;
	}


	public GameObjectLanguageSet[] Configurations;
	// Use this for initialization
	void Start () {
		
		SystemLanguage currentLanguage = Application.systemLanguage;
		
		bool atLeastOneOn = false;
		
		foreach(GameObjectLanguageSet gls in Configurations)
		{
			if(gls.Setting == currentLanguage)
			{
				if(gls.Targets != null)
				{
					foreach(GameObject t in gls.Targets)
					{
						// The flag is set only when a target actually exists, so a matching entry
						// with no targets still leads to the fallback.
						t.SetActive(true);
						atLeastOneOn = true;
					}
				}
			}else
			{
				if(gls.Targets != null)
				{
					foreach(GameObject t in gls.Targets)
					{
						t.SetActive(false);
					}
				}
			}
		}
		
		if(atLeastOneOn == false)
		{
			//first config assumed to be default
			if(Configurations.Length > 0)
			{
				if(Configurations[0].Targets != null)
				{
					foreach(GameObject t in Configurations[0].Targets)
					{
						t.SetActive(true);
					}					
				}

				
			}
		}
		
		// Removes only this component; the GameObject stays.
		Destroy(this);
	}
}
