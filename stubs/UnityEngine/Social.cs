// Stand-in for the Unity engine: Social, the platform's sign-in and achievements service. No user is ever signed in
// and every report answers false (not Unity's code).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public static void ShowAchievementsUI() { }
	}
}
