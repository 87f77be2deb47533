/*
 * Keeps one object alive across scenes that signs the player in to Google Play Games through
 * Unity's Social API and reports achievements by their in-game display names. Start reads the
 * stored on/off setting from PersistentScript, activates the platform and logs in if the setting
 * is on. A successful sign-in loads the player's achievements, and ProcessLoadedAchievements
 * resends any that PlayerPrefs marks as earned but the service has not completed. A failed sign-in
 * turns the stored setting off. GameCenterActivated and AuthenticationWorked are static, so every
 * instance and static caller shares them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

using GooglePlayGames;

public class GameCenterController : MonoBehaviour 
{
	/// <summary>
	/// Mirrors the stored setting; IsGameCenterActive needs both this and AuthenticationWorked to
	/// be true.
	/// </summary>
	private static bool GameCenterActivated = false;

	/// <summary>
	/// Keys are display names and values are service IDs. ReplaceAchievementiOSToAndroid looks up
	/// forward and SearchAchievementAndroid looks up in reverse; ReportAchievement drops any name
	/// missing here.
	/// </summary>
	private Dictionary<string, string> nameCacheAndroid = new Dictionary<string, string> {
		{ "Crate Idea", "YOUR_ACHIEVEMENT_ID_01" }, 
		{ "Local Colour", "YOUR_ACHIEVEMENT_ID_02" }, 
		{ "Hedge Your Bets", "YOUR_ACHIEVEMENT_ID_03" },
		{ "Sell Out", "YOUR_ACHIEVEMENT_ID_04" }, 
		{ "Tug of War", "YOUR_ACHIEVEMENT_ID_05" }, 
		{ "Folk Hero", "YOUR_ACHIEVEMENT_ID_06" },
		{ "Hidden Object", "YOUR_ACHIEVEMENT_ID_07" }, 
		{ "Great Gamer of the Sea", "YOUR_ACHIEVEMENT_ID_08" }, 
		{ "Feedback Loop", "YOUR_ACHIEVEMENT_ID_09" },
		{ "Junk Junkie", "YOUR_ACHIEVEMENT_ID_10" }, 
		{ "Mood Swings", "YOUR_ACHIEVEMENT_ID_11" }, 
		{ "Borrower", "YOUR_ACHIEVEMENT_ID_12" },
		{ "Take Flight", "YOUR_ACHIEVEMENT_ID_13" }, 
		{ "Bang! Bang!", "YOUR_ACHIEVEMENT_ID_14" }, 
		{ "Man Perch", "YOUR_ACHIEVEMENT_ID_15" }, 
		{ "Headstones", "YOUR_ACHIEVEMENT_ID_16" },
		{ "Old Geyser", "YOUR_ACHIEVEMENT_ID_17" }, 
		{ "Conversationalist", "YOUR_ACHIEVEMENT_ID_18" }, 
		{ "New Navigator", "YOUR_ACHIEVEMENT_ID_19" }, 
		{ "Timewaster", "YOUR_ACHIEVEMENT_ID_20" },
	};

	public static bool AuthenticationWorked 
	{ 
		get;
		set;
	} 

	public bool AchievementsLoaded 
	{ 
		get;
		set;
	} 

	/// <summary>
	/// Null until ProcessLoadedAchievements receives a non-empty array; ReportAchievement checks it
	/// to skip completed entries.
	/// </summary>
	private IAchievement[] theAchievements;
	private PersistentScript theAppInfos;

	void Start ()
	{	
		GameObject theSteamController = GameObject.Find("SteamControllerObject");
		if (theSteamController) {
			theSteamController.SetActive(false);
		}

		GameObject thePersistentSettings = GameObject.Find("PersistentSettings");
		if (thePersistentSettings)
		{
			theAppInfos = thePersistentSettings.GetComponent<PersistentScript>();
			if (theAppInfos)
			{
				// If PersistentSettings or its component is not found, the static flag keeps its
				// earlier value, which is false on first load.
				GameCenterActivated = theAppInfos.IsGameCenterActivated();
				Debug.Log(GameCenterActivated);
			}
		}

		// Runs before any Social call so that Social is served by Play Games.
		PlayGamesPlatform.Activate();
		if (GameCenterActivated) 
		{
			DoLogin();
		}
	}

	public bool GameCenterStillActive()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	public void DeactivateGameCenter()
	{
		// Relies on Start having found PersistentScript.
		theAppInfos.SetGameCenterActive(false);
		GameCenterActivated = false;
		AuthenticationWorked = false;
	}

	void Awake() 
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public void SetGameCenterActivated(bool active)
	{
		GameCenterActivated = active;
		theAppInfos.SetGameCenterActive(active);
		// Re-enabling after a successful sign-in does not authenticate again.
		if (active && !AuthenticationWorked)
		{
			DoLogin();
		}
	}

	public bool GetGameCenterActive()
	{
		// Refreshes the static flag from the stored setting.
		GameCenterActivated = theAppInfos.IsGameCenterActivated();
		return GameCenterActivated;
	}

	public static bool IsGameCenterActive()
	{
		return GameCenterActivated && AuthenticationWorked;
	}

	public void DoLogin()
	{
		Debug.Log("Logging into Game-Services");
		if (GameCenterActivated)
		{
			// Asynchronous; the result arrives in ProcessAuthentication.
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}

	void ProcessAuthentication(bool success) 
	{
		// Results are ignored if the feature was switched off while sign-in was pending.
		if (GameCenterActivated) 
		{
			if (success) 
			{
				AuthenticationWorked = true;
				Social.LoadAchievements(ProcessLoadedAchievements);
			} 
			else 
			{
				Debug.Log("Failed to authenticate");
				// Persisting false stops later launches from trying again, but only when the
				// settings component exists.
				if (theAppInfos)
				{
					theAppInfos.SetGameCenterActive(false);
					GameCenterActivated = false;
					AuthenticationWorked = false;
				}
			}
		}
	}

	void ProcessLoadedAchievements(IAchievement[] achievements) 
	{
		if (achievements.Length == 0)
		{
			Debug.Log("Error: no achievements found");
		}
		else
		{
			theAchievements = achievements;
			AchievementsLoaded = true;
			Debug.Log("Got " + theAchievements.Length + " achievements");

			List<string> theAchievementsThatNeedReport = new List<string>();

			foreach (IAchievement theAchievement in theAchievements)
			{
				string theId = theAchievement.id;

				// Reverse lookup turns a service ID into its display name, e.g.
				// "YOUR_ACHIEVEMENT_ID_05" becomes "Tug of War". IDs not in the table pass through
				// unchanged.
				theId = SearchAchievementAndroid(theId);
				if (theId.Contains("_"))
				{
					theId = theId.Replace("_", " ");
				}

				// The PlayerPrefs key is "reportAchievement_" plus the display name; a value of 1
				// means it was earned locally.
				bool theAchievementGot = PlayerPrefs.GetInt("reportAchievement_" + theId, 0) == 1;
				Debug.Log("got " + theId + " " + theAchievementGot);

				// Collects only achievements earned locally that the service does not yet list as
				// completed.
				if (!theAchievement.completed && theAchievementGot)
				{
					theAchievementsThatNeedReport.Add(theId);
				}
			}

			if (theAchievementsThatNeedReport.Count > 0)
			{
				foreach (string theAchievementToSend in theAchievementsThatNeedReport)
				{
					// ReportAchievement maps the display name back to its service ID.
					ReportAchievement(theAchievementToSend, false);
					Debug.Log("post-reporting " + theAchievementToSend);
				}
			}
		}
	}

	/// <summary>
	/// Reconciles in the same way from descriptions. An earned achievement is resent if
	/// theAchievements is empty, or if no loaded entry's id equals either the converted name or the
	/// raw id, whether or not that entry is completed.
	/// </summary>
	void ProcessAchievementDescriptions(IAchievementDescription[] achievements) 
	{
		if (achievements.Length == 0)
		{
			Debug.Log("Error: no achievements found");
		}
		else
		{
			AchievementsLoaded = true;
			List<string> theAchievementsThatNeedReport = new List<string>();

			foreach (IAchievementDescription theAchievement in achievements)
			{
				string theId = theAchievement.id;

				if (theId.Contains("_"))
				{
					theId = theId.Replace("_", " ");
				}

				theId = SearchAchievementAndroid(theId);

				Debug.Log("Desc: " + theAchievement.id + " " + theId);
					int theCompletedMatch = 0;

					bool theAchievementGot = PlayerPrefs.GetInt("reportAchievement_" + theId, 0) == 1;
					Debug.Log("got " + theId + " " + theAchievementGot);
					if (theAchievementGot)
					{
						if (theAchievements == null || theAchievements.Length == 0)
						{
							theAchievementsThatNeedReport.Add(theId);
						}
						else
						{
							foreach (IAchievement theLoadedAchievement in theAchievements)
							{
								if (theLoadedAchievement.id.Equals(theId) || theLoadedAchievement.id.Equals(theAchievement.id))
								{
									theCompletedMatch++;
								}
							}

							if (theCompletedMatch == 0)
							{
								theAchievementsThatNeedReport.Add(theId);
							}
						}
					}
			}

			if (theAchievementsThatNeedReport.Count > 0)
			{
				foreach (string theAchievementToSend in theAchievementsThatNeedReport)
				{
					ReportAchievement(theAchievementToSend, false);
					Debug.Log("post-reporting " + theAchievementToSend);
				}
			}
		}
	}

	public void ShowAchievementUI() 
	{
		if (GameCenterActivated)
		{
			Social.ShowAchievementsUI();
		}
	}	

	/// <summary>
	/// Acts only when signed in and activated, and skips achievements already completed on the
	/// service.
	/// </summary>
	public void ReportAchievement(string achievementName, bool localizedName = false) 
	{
		Debug.Log("reporting " + achievementName + " " + AuthenticationWorked + " " + GameCenterActivated);
		if (AuthenticationWorked && GameCenterActivated)
		{
			bool theAchievementIsAlreadyCompleted = false;

			if (theAchievements != null && theAchievements.Length > 0)
			{
				foreach (IAchievement aAchievement in theAchievements)
				{
					// Compares achievementName with the service IDs held in theAchievements.
					if (aAchievement.id.Equals(achievementName) && aAchievement.completed)
					{
						theAchievementIsAlreadyCompleted = true;
					}
				}
			}

			if (!theAchievementIsAlreadyCompleted)
			{
				// Unknown names map to an empty string, and the method returns without reporting.
				achievementName = ReplaceAchievementiOSToAndroid(achievementName);

				if (achievementName.Equals(string.Empty))
				{
					return;
				}

				if (achievementName.Contains(" "))
				{
					achievementName = achievementName.Replace(" ", "_");
				}

				// 100.0 marks the achievement fully complete; the callback only logs the outcome.
				Social.ReportProgress(achievementName, 100.0, (result) => 
				{
					if (result) 
					{
						Debug.Log("Successfully reported achievement progress: " + achievementName);
					} 
					else 
					{
						Debug.Log("Failed to report achievement");
					}
				});
			}
		}
	}

	private string ReplaceAchievementiOSToAndroid(string achievementName)
	{
		if (nameCacheAndroid.ContainsKey(achievementName))
		{
			return nameCacheAndroid[achievementName];
		}

		return string.Empty;
	}

	/// <summary>
	/// Linear search that returns the first key whose value matches, or the input itself if none
	/// does.
	/// </summary>
	private string SearchAchievementAndroid(string achievementName)
	{
		foreach(string theName in nameCacheAndroid.Keys)
		{
			string theValue = nameCacheAndroid[theName];
			if (theValue.Equals(achievementName))
			{
				return theName;
			}
		}

		return achievementName;
	}
}
