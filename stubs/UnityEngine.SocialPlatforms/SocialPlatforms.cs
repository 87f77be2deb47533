// Stand-in for the Unity engine: the social platform's user and achievement interfaces (not Unity's code).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
	}
}
