using System.Linq;
using UnityEngine;
using Xunit;
using static Room;

// Achievements are counted and marked by the game; the service never signs in here.
public class AchievementTests : GameTest
{
	static readonly Vector3 StoneAt = new Vector3(2f, -1f, 21.5f);

	// A room with the last of the three gravestones; the other two are read already.
	static void Graveyard()
	{
		Room.Load(3, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<GVillageSmallGravestoneScript>("SmallGravestone", StoneAt, new Vector2(1f, 1f));
		});
		Engine.RunSeconds(6f);
		Calls.SetFlag("fancyGravestoneRead", true);
		Calls.SetFlag("flimsyGravestoneRead", true);
	}

	// The stone examined; the lines take their time.
	static void ExamineStone()
	{
		Examine(StoneAt);
		Engine.RunSeconds(12f);
	}

	static int Achievements() { return Calls.GetValueForSetting("noOfAchievements"); }

	[Fact]
	public void AnAchievementIsMarkedAndCountedOnceEvenWhenEarnedAgain()
	{
		Graveyard();
		ExamineStone();
		Assert.Equal(1, PlayerPrefs.GetInt("reportAchievement_Headstones"));
		Assert.Equal(1, Achievements());
		ExamineStone();
		Assert.Equal(1, Achievements());
		Assert.Contains("Headstones reported before", Engine.Log);
		AssertNoErrors();
	}

	[Fact]
	public void TheTwentiethAchievementBringsTimewaster()
	{
		Graveyard();
		Calls.SetValueForSetting("noOfAchievements", 19);
		ExamineStone();
		Assert.Equal(1, PlayerPrefs.GetInt("reportAchievement_Timewaster"));
		Assert.Equal(21, Achievements());
	}

	[Fact]
	public void AtStartTheFailedSignInSwitchesTheServiceOffAndNothingIsReported()
	{
		PlayerPrefs.SetInt("gcActivated", 1);
		Graveyard();
		Assert.Equal(0, PlayerPrefs.GetInt("gcActivated"));
		Assert.Contains("Failed to authenticate", Engine.Log);
		ExamineStone();
		Assert.Equal(1, PlayerPrefs.GetInt("reportAchievement_Headstones"));
		Assert.DoesNotContain(Engine.Log, l => l.Contains("reporting"));
	}
}
