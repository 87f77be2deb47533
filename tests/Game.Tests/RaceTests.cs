using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Room;

// The races after the first visit: Lucky's talk (dLucky_root, rows 2690-2693 of the test table)
// runs DoRacing, the sliders race, the winner is announced and its flag set.
public class RaceTests : GameTest
{
	static readonly Vector3 LuckyAt = new Vector3(5f, 0f, 21.5f);
	static readonly Vector3 AnnieAt = new Vector3(-3f, -2f, 21.5f);
	static readonly Vector3 HabEnd = new Vector3(1.25f, 0.00f, 22.0f);

	// The room as a later visit finds it, with the flags other rooms set before.
	void Races(params string[] flags)
	{
		Room.Load(4, () =>
		{
			Calls.SetFlag("beenToRaces", true);
			foreach (string flag in flags) Calls.SetFlag(flag, true);
			Room.Camera();
			Room.Background<RacesBG>(new Vector3(0f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(1f, -2f, 22f), new Vector2(16f, 6f));
			Room.Hotspot<RacesLuckyScript>("Lucky", LuckyAt, new Vector2(1f, 2f));
			Room.Hotspot<RacesAnnieScript>("Annie", AnnieAt, new Vector2(1f, 2f));
			Slider("SliderFou", new Vector3(-2.66f, 2.15f, 22.0f));
			Slider("SliderCavendish", new Vector3(-2.77f, 1.42f, 22.0f));
			Slider("SliderHabernara", new Vector3(-2.91f, 0.71f, 22.0f));
			Slider("SliderWoebegone", new Vector3(-3.01f, -0.15f, 22.0f));
		});
		Engine.RunSeconds(4f);
	}

	static void Slider(string name, Vector3 at)
	{
		new GameObject(name, typeof(SpriteRenderer), typeof(MoveObject)).transform.position = at;
	}

	static Vector3 At(string slider) { return GameObject.Find(slider).transform.position; }

	// Talks to Lucky, asks for a race and lets it run until its winner is announced.
	static void RunARace(string announcement)
	{
		Interact(LuckyAt);
		Choose("Run a race.");
		RunUntil(() => Bubble() == announcement, 40f);
		Assert.Equal(announcement, Bubble());
	}

	[Fact]
	public void WithNoFlagsSetHabernaraWins()
	{
		Races();
		RunARace("Habernara takes it.");
		Assert.True(Flag("HabernaraWonARace"));
		Assert.True(Vector3.Distance(HabEnd, At("SliderHabernara")) < 0.01f);
		Assert.False(Flag("FouWonARace"));
		AssertNoErrors();
	}

	[Fact]
	public void AShodHabernaraLetsFouWin()
	{
		Races("habernaraShoed");
		RunARace("Fou takes it.");
		Assert.True(Flag("FouWonARace"));
		Assert.False(Flag("HabernaraWonARace"));
	}

	[Fact]
	public void WithAllThreeHeldBackWoeBeGoneWinsAfterTheWinningVideo()
	{
		Races("habernaraShoed", "fouDoped", "cavendishHot");
		RunARace("WoeBeGone takes it.");
		Assert.Contains("cine_2B.mp4", Engine.PlayedMovies);
		Assert.True(Flag("WoeBeGoneWonARace"));
		Assert.True(Flag("admiralWonRace"));
	}

	[Fact]
	public void AnnieGivesHerClosingLinesOnceTheHorseIsShodAndFouDoped()
	{
		Races("habernaraShoed", "fouDoped");
		Interact(AnnieAt);
		RunUntil(() => Bubble() != "", 10f);
		Assert.Equal("I think I am set.", Bubble());
	}
}
