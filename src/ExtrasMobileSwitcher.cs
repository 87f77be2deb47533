/*
 * On banner platforms, swaps the mobile and desktop objects and hides service logos that don't
 * apply; on news platforms, shows and animates a star when the news counter has advanced.
 * VersionButtonClicked counts taps on the version label in level 0 and stores a jump intensity of
 * 1 to 5. SetNewLevel later turns that intensity into a level number and writes it to preferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtrasMobileSwitcher : MonoBehaviour {
	
	public GameObject EnableOnMobile;
	public GameObject DisableOnMobile;
	public Text VersionText;

	public string vNo;
	/// <summary>
	/// Static, so the tap count and the chosen jump are shared by all instances and survive scene
	/// loads.
	/// </summary>
	private static int clickCounter = 0;
	private static int DoJump = 0;

	void Start()
	{
		if(PersistentScript.BannerPlatform)
		{
			if(EnableOnMobile != null)
				EnableOnMobile.SetActive(true);
			if(DisableOnMobile != null)
				DisableOnMobile.SetActive(false);
			
			// Outside Kindle both the GameCenter and GameCircle logos are hidden; on Kindle,
			// GameCircle stays only while GameCenterController reports active.
			if(!PersistentScript.AmazonKindle)
			{
				GameObject temp = GameObject.Find("GameCenterLogo");
				if(temp)
				{
					temp.SetActive(false);
				}
				
				GameObject temp2 = GameObject.Find("GameCircleLogo");
				if(temp2)
				{
					temp2.SetActive(false);
				}
			}else
			{
				if(!GameCenterController.IsGameCenterActive())
				{
					GameObject temp = GameObject.Find("GameCircleLogo");
					if(temp)
					{
						temp.SetActive(false);
					}
				}
				
				GameObject temp2 = GameObject.Find("GameCenterLogo");
				if(temp2)
				{
					temp2.SetActive(false);
				}
				
				GameObject temp3 = GameObject.Find("GooglePlayGamesLogo");
				if(temp3)
				{
					temp3.SetActive(false);
				}
			}
		}
		
		if(PersistentScript.NewsPlatform)
		{
			GameObject starImage = GameObject.Find("StarImage");
			if(starImage)
			{
				int counterB = PersistentScript.GetCurrentNewsCounter();
				int counterA = PersistentScript.GetPreviousNewsCounter();
				
				// Equal counters leave the star as it is.
				if(counterB > counterA)
				{
					starImage.GetComponent<Image>().enabled = true;
					FunAnimator starAnim = starImage.GetComponent<FunAnimator>();
					if(starAnim)
					{
						starAnim.RepeatRepeatMove();
					}
				}
			}
			
		}
		
	}
	
	public void VersionButtonClicked()
	{
		if(PersistentScript.GetLoadedLevel()!=0)
		{
			return;
		}

			clickCounter++;
			// The first 11 taps change nothing; the 12th gives intensity 1, so the label reads vNo
			// + "1". The 17th gives 6, which resets the label and counter but leaves DoJump at 5.
			if(clickCounter>=11+1)
			{
				int intensity = clickCounter-11;
				VersionText.text = vNo + PersistentScript.IntToString(intensity);
				if(intensity>5)
				{
					VersionText.text = vNo + "0";
					clickCounter = 0;
					intensity = 0;
				}
				
				if(intensity != 0)
				{
					DoJump = intensity;
				}
			}
			
	}
	
	public void SetNewLevel()
	{
		// Without enough taps DoJump is 0, and no preferences change.
		if(DoJump==0)
			return;


		int tjv = DoJump;
		
		int goToLevel = 0;
		// The mapping is fixed: 1→2, 2→6, 3→24, 4→30, 5→33.
		if(tjv == 1)
		{
			goToLevel = 2;
		}else if(tjv == 2)
		{
			goToLevel = 6;
		}else if(tjv == 3)
		{
			goToLevel = 24;
		}else if(tjv == 4)
		{
			goToLevel = 30;
		}else if(tjv == 5)
		{
			goToLevel = 33;
		}
		
		if(goToLevel==0)
		{
			return;
		}

		PersistentScript.ClearGameSettingsStatic();
		NCPlayerPrefs.PurgeActiveData();	//flags, id sequences, custom flag data
		NCPlayerPrefs.SetInt("currentLevel", goToLevel); //make the level into effect
	}

	/// <summary>
	/// Awake runs before any click, so vNo holds the label's original text before anything is
	/// appended.
	/// </summary>
	void Awake()
	{
		if(VersionText)
		{
			vNo = VersionText.text;
			VersionText.text = vNo + "0";
		}
	}

}
