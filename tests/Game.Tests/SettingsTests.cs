/*
 * Drives the settings menu, opened from the start menu or from the pause menu, and checks what
 * each control changes: PlayerPrefs, the shown value, the audio mixer, quality settings, subtitle
 * timing, the text language and the voice. For settings that must survive a restart, the tests
 * call PlayerPrefs.Save before Restart. Press repeats a press as many times as asked but steps
 * only once afterwards. Mixer reads a parameter from the mixer held by the PersistentSettings
 * object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Room;

public class SettingsTests : GameTest
{
	static void OpenSettings()
	{
		Assert.True(Program.Press("Settings"));
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(1f);
		Assert.NotNull(GameObject.Find("SettingsMenuOverlay"));
	}

	static void Press(string name, int times = 1)
	{
		// Each press must succeed. A single step afterwards lets the shown values update.
		for (int i = 0; i < times; i++) Assert.True(Program.Press(name));
		Engine.Step();
	}

	static Toggle Toggle(string name) { return GameObject.Find(name).GetComponent<Toggle>(); }
	static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	static float Mixer(string parameter)
	{
		GameObject.Find("PersistentSettings").GetComponent<PersistentScript>().Mastermixer.GetFloat(parameter, out float value);
		return value;
	}

	// From the start menu into the cabin, then the bin examined.
	static void ExamineTheBinInTheCabin()
	{
		Room.EnterCabin();
		Examine(BinAt);
		Engine.RunSeconds(0.2f);
	}

	[Fact]
	public void VolumeStepsAreSavedShownAndSetOnTheMixerBetweenZeroAndTen()
	{
		StartMenu();
		OpenSettings();
		Assert.Equal("10", Shown("CurrentMusicValue"));
		Press("MusicUp");
		// Volume is capped at 10, so MusicUp at 10 changes nothing.
		Assert.Equal("10", Shown("CurrentMusicValue"));
		Press("MusicDown");
		Assert.Equal(9, PlayerPrefs.GetInt("VolumeMusic"));
		Assert.Equal("9", Shown("CurrentMusicValue"));
		// A step n other than 0 maps to -40 + sqrt(n/10)*40 dB: at 9 that is -40 + 0.9487*40 ≈
		// -2.05, and at 10 it is 0.
		Assert.Equal(-40f + (float)Math.Sqrt(0.9) * 40f, Mixer("MusicVolume"), 3);
		Press("MusicUp");
		Assert.Equal(10, PlayerPrefs.GetInt("VolumeMusic"));
		Assert.Equal(0f, Mixer("MusicVolume"), 3);
		// Twelve presses from 10 stop at 0. Step 0 is set to -80 dB, not the -40 that the formula
		// would give.
		Press("SoundDown", 12);
		Assert.Equal(0, PlayerPrefs.GetInt("VolumeSound"));
		Assert.Equal("0", Shown("CurrentSoundValue"));
		Assert.Equal(-80f, Mixer("EffectsVolume"));
		PlayerPrefs.Save();
		Restart();
		StartMenu();
		Assert.Equal(-80f, Mixer("EffectsVolume"));
		AssertNoErrors();
	}

	[Fact]
	public void AQualityChoiceIsSavedAppliedAndAppliedAgainAtTheNextStart()
	{
		StartMenu();
		Room.EnterCabin();
		// In a room, from the pause menu's settings.
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Press("Settings");
		Engine.RunSeconds(0.5f);
		// Better is the choice ticked by default.
		Assert.True(Toggle("ToggleBetter").isOn);
		Press("ToggleBest");
		// Best is quality level 2 and turns on 60 fps, bloom and the vignette sprite.
		Assert.Equal(2, PlayerPrefs.GetInt("qualityLevel"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(PersistentScript.UseBloom);
		Assert.NotNull(GameObject.Find("VignetteSpriteMobile(Clone)"));
		AssertNoErrors();
		PlayerPrefs.Save();
		Restart();
		StartMenu();
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(60, Application.targetFrameRate);
		// Every room set up with the vignette.
		Room.EnterCabin();
		// Finding Nelly shows the cabin has loaded before the vignette is checked in it.
		Assert.NotNull(GameObject.Find("Nelly"));
		Assert.NotNull(GameObject.Find("VignetteSpriteMobile(Clone)"));
		AssertNoErrors();
	}

	[Fact]
	public void ClickToContinueKeepsALineTenTimesAsLong()
	{
		StartMenu();
		OpenSettings();
		Toggle("ToggleClick").isOn = true;
		// Click to continue multiplies the display time by 10.
		Assert.Equal(10f, GameObject.Find("PersistentSettings").GetComponent<Gui>().timeScaler);
		ExamineTheBinInTheCabin();
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		Engine.RunSeconds(8f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		// By 26 seconds after the examine the line has gone, even with click to continue on.
		Engine.RunSeconds(18f);
		Assert.Equal("", Bubble());
	}

	[Fact]
	public void GermanTextComesFromTheDEColumnAndFallsBackToEN()
	{
		StartMenu();
		OpenSettings();
		Toggle("ToggleDE").isOn = true;
		Assert.Equal("DE", PlayerPrefs.GetString("systemLanguage"));
		Assert.Equal("Nichts im Eimer als altes Seil.", FileLoader.GetLineContent(3273));
		Assert.Equal("I had a good rummage. Still rope.", FileLoader.GetLineContent(3274));
		// Loads of scene 0 are counted before Escape, so the assert can check that exactly one
		// more load follows the language change.
		int zeroLoads = Engine.Log.Count(l => l == "Scene loaded: 0 00 LoadingScene");
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(2f);
		Assert.Equal(zeroLoads + 1, Engine.Log.Count(l => l == "Scene loaded: 0 00 LoadingScene"));
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
		AssertNoErrors();
	}

	[Fact]
	public void WithTheVoiceSwitchedOffALinePlaysNoVoice()
	{
		StartMenu();
		OpenSettings();
		Press("VoiceDE");
		Press("VoiceOff");
		Assert.Equal("ZZ", PlayerPrefs.GetString("audioLanguage"));
		ExamineTheBinInTheCabin();
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.LastPlayed != null && s.LastPlayed.name == "n3273");
	}
}
