using System.Linq;
using UnityEngine;
using Xunit;

// Cutscene films: the room starts one, the engine plays it (the stand-in returns at once), and
// the room's follow-up runs after it.
public class VideoTests : GameTest
{
	static readonly string[] Sliders = { "SliderFou", "SliderCavendish", "SliderHabernara", "SliderWoebegone" };

	// The race room on the first visit: it plays the race film as it loads.
	static RacesBG Races()
	{
		RacesBG races = null;
		Room.Load(6, () =>
		{
			Room.Camera(typeof(FunAnimator));
			races = Room.Background<RacesBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			for (int i = 0; i < Sliders.Length; i++) Room.Hotspot<ObjectInteractive>(Sliders[i], new Vector3(-3f, 2f - i, 21.5f), new Vector2(0.5f, 0.5f));
		});
		return races;
	}

	[Fact]
	public void TheRaceFilmEndsInAfterMovieAndTheRaceRunsOn()
	{
		RacesBG races = Races();
		Assert.Equal(new[] { "cine_2A.mp4" }, Engine.PlayedMovies);
		Assert.False(races.MovieActive);
		Assert.False(Flag("displayingMovie"));
		Engine.RunSeconds(8f);
		Assert.True(Vector2.Distance(GameObject.Find("SliderFou").transform.position, new Vector2(1.58f, 1.03f)) < 0.05f);
		Assert.True(Vector2.Distance(GameObject.Find("Nelly").transform.position, new Vector2(2.05f, -3.42f)) < 0.3f, GameObject.Find("Nelly").transform.position.ToString());
		AssertNoErrors();
	}

	[Fact]
	public void TheNamePicksTheFilmAndAnEmptyNamePlaysNothing()
	{
		Races();
		Gui gui = Object.FindObjectOfType<Gui>();
		foreach (string name in new[] { "winrace", "flickerES", "gloomholm", "" }) gui.ShowVideo(name);
		Assert.Equal(new[] { "cine_2A.mp4", "cine_2B.mp4", "flickerbye_es.mp4", "cine_5-5.mp4" }, Engine.PlayedMovies);
	}
}
