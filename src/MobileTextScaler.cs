/*
 * On mobile, sets this Text's font size to SizeVerySmallScreenSize on very small screens or
 * NewSize otherwise, optionally on phones only, and can disable its Outline. Awake reads the
 * platform flag and handles the outline. Start runs the size check at once if PersistentScript is
 * initialized, otherwise 0.1 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileTextScaler : MonoBehaviour 
{
	public int NewSize = 0;
	public bool OnlyForPhones;
	public bool DeactivateOutlineOnMobile;
	public int SizeVerySmallScreenSize;
	
	private bool MobilePlatform;
	
	void Awake()
	{
		MobilePlatform = PersistentScript.MobilePlatform;
		// The outline choice uses only this Awake-time flag and is not revisited.
		if(MobilePlatform && DeactivateOutlineOnMobile)
		{
			UnityEngine.UI.Outline _UiOutline = gameObject.GetComponent<Outline>();
			if(_UiOutline)
			{
				_UiOutline.enabled = false;
			}
		}
	}

	void Start () 
	{
		if(PersistentScript.PersistentScriptInitialized)
		{
			Check();
		}else
		{
			// The delayed check runs once, whether or not initialization has finished by then.
			Invoke("Check",0.1f);
		}
		

	}
	
	
	
	private void Check()
	{
		if(!MobilePlatform)
		{
			//fallback, if this object is made just in time by windows:
			MobilePlatform = PersistentScript.MobilePlatform;
		}

		if(MobilePlatform)
		{	
			if(OnlyForPhones)
			{
				if(!PersistentScript.Tablet)
				{
					Scale();
				}
			}else
			{	
				Scale();
			}
		}
	}
		
	private void Scale()
	{
		if(MobilePlatform)
		{
			// Sizes of 5 or less count as unset; for example, a very small screen with
			// SizeVerySmallScreenSize 0 falls through to NewSize.
			if(PersistentScript.VerySmallScreen && SizeVerySmallScreenSize>5)
			{
				Text tt = gameObject.GetComponent<Text>();
				if(tt)
				{
						tt.fontSize = SizeVerySmallScreenSize;
				}
			}else
			if(NewSize > 5)
			{
				Text t = gameObject.GetComponent<Text>();
				if(t)
				{
					t.fontSize = NewSize;
				}
			}
		}
				
	}
}
