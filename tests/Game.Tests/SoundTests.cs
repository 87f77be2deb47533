using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Room;

// Sound effects, voices and Spry's songs, played on the stand-in's audio sources (which play nothing).
public class SoundTests : GameTest
{
	static readonly Vector3 SpryAt = new Vector3(3f, -1f, 21.5f);

	static AudioSource EffectsSource() { return Object.FindObjectOfType<EffectsPlayer>().GetComponent<AudioSource>(); }

	[Fact]
	public void ASoundEffectPlaysOnTheEffectsSourceAndAMissingVoiceIsSkippedTheSecondTime()
	{
		Cabin(true);
		AudioSource effects = EffectsSource();
		Interact(DeskAt);
		Engine.RunSeconds(4f);
		Assert.Equal("softWoodSlideSound_2", effects.LastPlayed.name);
		Engine.RunSeconds(6f);

		// The bin's line has no voice clip: nothing plays, and the name is remembered as missing,
		// so the second time it is skipped even once a clip of that name is there.
		int played = effects.PlayCount;
		Examine(BinAt);
		Engine.RunSeconds(4f);
		Assert.Equal(played, effects.PlayCount);
		string voices = Path.Combine(SaveFolder, "Resources");
		Directory.CreateDirectory(Path.Combine(voices, "Audio"));
		File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Spry", "outro_instant.wav"), Path.Combine(voices, "Audio", "n3273.wav"));
		Engine.ResourceFolders.Insert(0, voices);
		Examine(BinAt);
		Engine.RunSeconds(0.3f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		Engine.RunSeconds(4f);
		Assert.Equal(played, effects.PlayCount);
		AssertNoErrors();
	}

	// The court house with Spry (his guitar and voice sources, and his singing and playing looks).
	static void CourtHouse()
	{
		Room.Load(14, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CourtHouseBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			TheSpryScript spry = Room.Hotspot<TheSpryScript>("Spry", SpryAt, new Vector2(1f, 2f));
			spry.gameObject.AddComponent<Animator>();
			spry.gameObject.AddComponent<AnimationPicker>();
			spry.gameObject.AddComponent<AudioSource>();
			GameObject guitar = new GameObject("SpryGuitar", typeof(AudioSource));
			guitar.transform.SetParent(spry.transform, false);
			foreach (string look in new[] { "SingingSpry", "PlayingSpry" })
				new GameObject(look, typeof(SpriteRenderer), typeof(Animator), typeof(AnimationPicker)).transform.position = SpryAt;
		});
	}

	// What plays and shows, frame by frame, for this many seconds: each clip as it starts on
	// Spry's sources and each subtitle line as it shows.
	static List<string> Listen(float seconds)
	{
		var heard = new List<string>();
		AudioSource[] sources = GameObject.Find("Spry").GetComponentsInChildren<AudioSource>();
		Text subtitle = Object.FindObjectOfType<NCGUI>().SubtitleLine;
		int[] counts = new int[sources.Length];
		string shown = "";
		for (float t = 0; t < seconds; t += 1f / 60f)
		{
			Engine.Step();
			for (int i = 0; i < sources.Length; i++)
				if (sources[i].PlayCount != counts[i]) { counts[i] = sources[i].PlayCount; heard.Add(sources[i].LastPlayed.name); }
			if (subtitle.text != shown) { shown = subtitle.text; if (shown != "") heard.Add(shown); }
		}
		return heard;
	}

	// The room's music fades in as it loads; a talk with voices then ducks it to 0.3 and back.
	[Fact]
	public void TheMusicFadesInWithTheRoomAndDucksForATalk()
	{
		Room.Load(12, () =>
		{
			Room.Camera();
			Room.Background<BackgroundClassInteractive>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
		});
		AudioSource music = GameObject.Find("Background").GetComponent<AudioSource>();
		Engine.RunSeconds(5f);
		Assert.Equal(1f, music.volume, 2);
		Calls.DoDuckingForDialogues();
		Engine.RunSeconds(1.5f);
		Assert.Equal(0.3f, music.volume, 2);
		Calls.UndoDuckingForDialogues();
		Engine.RunSeconds(1.5f);
		Assert.Equal(1f, music.volume, 2);
	}

	[Fact]
	public void SpryPlaysTheIntroThenSingsAVerseWithItsLinesThenTheVamp()
	{
		CourtHouse();
		List<string> heard = Listen(26f);
		Assert.Equal(new[] { "intro", "verse_01", "Oh the sea is wide", "and the wind is cold", "A sailor sings", "of ropes and gold", "and home he goes", "vamp" }, heard.Take(8));
		Assert.StartsWith("verse_01|", Calls.GetSettingsString("playedVersesBySpry"));
		AssertNoErrors();
	}

	[Fact]
	public void ATapOnSpryStopsTheSongAndStartsHisTalk()
	{
		CourtHouse();
		Listen(12f);
		Interact(SpryAt);
		AudioSource[] sources = GameObject.Find("Spry").GetComponentsInChildren<AudioSource>();
		Assert.DoesNotContain(sources, s => s.isPlaying && s.LastPlayed.name.StartsWith("verse"));
		Assert.Contains(sources, s => s.LastPlayed.name == "outro_instant");
		var said = new List<string>();
		for (int i = 0; i < 300; i++) { Engine.Step(); if (Bubble() != "" && !said.Contains(Bubble())) said.Add(Bubble()); }
		Assert.Equal(new[] { "Spare a coin for a tune?" }, said);
	}

	// An overlay over the song stops it once, and the song is not restarted (blocking input) while
	// the overlay stays open; when it closes, the song starts again.
	[Fact]
	public void AnOverlayStopsTheSongAndItStartsAgainWhenTheOverlayCloses()
	{
		CourtHouse();
		Listen(8f);
		AudioSource[] sources = GameObject.Find("Spry").GetComponentsInChildren<AudioSource>();
		TutorialManager.ShowTutorial("Clue");
		Engine.RunSeconds(1.5f);
		Assert.DoesNotContain(sources, s => s.isPlaying);
		Assert.False(Object.FindObjectOfType<BackgroundEventsClass>().blockTouchForSeconds);
		Assert.True(Program.Press("FreeToScene"));
		Engine.RunSeconds(12f);
		Assert.Contains(sources, s => s.isPlaying && s.LastPlayed.name == "verse_01");
		AssertNoErrors();
	}

	// Folk Hero comes after eleven different verses: verse 1, heard before, does not count again.
	[Fact]
	public void AVerseHeardAgainDoesNotCountTowardsFolkHero()
	{
		CourtHouse();
		string earlier = string.Concat(new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11 }.Select(i => "verse_" + i.ToString("00") + "|"));
		Calls.SetSettingsString("playedVersesBySpry", earlier);
		Listen(26f);
		Assert.Equal(earlier, Calls.GetSettingsString("playedVersesBySpry"));
		Assert.Equal(0, PlayerPrefs.GetInt("reportAchievement_Folk Hero"));
		RunUntil(() => PlayerPrefs.GetInt("reportAchievement_Folk Hero") == 1, 30f);
		Assert.Equal(earlier + "verse_02|", Calls.GetSettingsString("playedVersesBySpry"));
		Assert.Equal(1, PlayerPrefs.GetInt("reportAchievement_Folk Hero"));
	}

	// The German verses have their own melody: here their placeholders are a second longer.
	[Fact]
	public void InGermanSpryTakesTheGermanVerse()
	{
		Engine.SystemLanguage = SystemLanguage.German;
		CourtHouse();
		Assert.Contains("Oh das Meer ist weit", Listen(12f));
		AudioClip verse = GameObject.Find("Spry").GetComponentsInChildren<AudioSource>().Select(s => s.LastPlayed).First(c => c.name == "verse_01");
		Assert.Equal(17f, verse.length);
	}
}
