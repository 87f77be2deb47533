/*
 * Sets this Text's font from PersistentScript.UseReplacementFont and remembers the regular font
 * and size so it can switch back. Awake records them, adds one point of size on phones, then calls
 * ChangeNow. OnEnable also calls ChangeNow.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontChangerScript : MonoBehaviour {

	private Text tt;
	public Font replacementFontDys;
	public Font replacementFontAlternate;
	public Font replacementFontAlternate2;
	public Font regularFont;
	
	public int previousSetting = 0;
	public int useReplacementFont;
	public float regularFontSize = 0;
	public bool increasedAlready;
	
	//cached:
	public bool checkAgainLater;
	public bool changedIt;
	
	void Awake () 
	{
		tt = gameObject.GetComponent<Text>();
		
		if(tt)
		{
			if(!regularFont)
			{
				// A font whose name contains "ysl" counts as a replacement and is never stored as
				// the regular font.
				if(!tt.font.name.Contains("ysl"))
				{
					regularFont = tt.font;
				}
			}
			
			// A size under 0.1 means it was not set in the inspector, so the Text's current size
			// is taken.
			if(regularFontSize<0.1f)
			{
				regularFontSize = (float)tt.fontSize; //cast int to float
			}
			
			bool MobilePlatform = PersistentScript.TouchPlatform;
			if(MobilePlatform && !increasedAlready && !PersistentScript.Tablet)
			{
				regularFontSize += 1f;
				tt.fontSize = (int)regularFontSize;
				
				// The flag is serialized, so copies made with Instantiate also skip the extra
				// point.
				increasedAlready = true; //because this goes in awake!
			}
		}
		
		ChangeNow();
	}
	
	
	public void ChangeNow()
	{
		useReplacementFont = PersistentScript.UseReplacementFont;
		
		// Switches back only when a "ysl" font is showing and the stored regular font is not one.
		if(tt && regularFont && useReplacementFont == 0 && !regularFont.name.Contains("ysl") && tt.font.name.Contains("ysl"))
		{
			tt.font = regularFont;
		}else if(tt && useReplacementFont>0)
		{
			if(useReplacementFont == 1 && replacementFontDys != null)
			{
				tt.font = replacementFontDys;
				// Setting 1 uses 80% of the regular size, for example 20 → 16; settings 2 and 3
				// use the regular size. An unassigned font leaves the text unchanged.
				tt.fontSize = (int)(regularFontSize*0.8f);
				previousSetting = useReplacementFont;
			}else if(useReplacementFont == 2 && replacementFontAlternate != null)
			{
				tt.font = replacementFontAlternate;
				tt.fontSize = (int)regularFontSize;
				previousSetting = useReplacementFont;
			}else if(useReplacementFont == 3 && replacementFontAlternate2 != null)
			{
				tt.font = replacementFontAlternate2;
				tt.fontSize = (int)regularFontSize;
				previousSetting = useReplacementFont;
			}
		}
		
		// If the setting reads 0 in a level's first 0.1 s, one more check runs 0.15 s later; by
		// then that time has passed, so it normally doesn't reschedule.
		if(useReplacementFont == 0 && Time.timeSinceLevelLoad < 0.1f)
		{
			Invoke("ChangeNow",0.15f);
		}
	}
	
	
	void OnEnable()
	{
		ChangeNow();
	}

}
