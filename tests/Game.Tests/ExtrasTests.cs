/*
 * Drives the Extras overlay of the start menu: the gallery list and its search, the plaques shown
 * for names without portraits, the news link for the system language, and a level jump behind taps
 * on the version. OpenExtras runs the full start, presses Extras and then sends
 * TriggerPrimedTransition to IntroSequence so that the overlay appears. OpenGallery pushes the
 * gallery overlay on top of it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : GameTest
{
	// The start as the build has it, to the start menu; its Extras button opens the extras.
	static NCGUIOverlay OpenExtras()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.True(Program.Press("Extras"));
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(1f);
		return GameObject.Find("ExtrasMenuOverlay").GetComponent<NCGUIOverlay>();
	}

	// The extras' gallery button: the gallery overlay over the extras.
	static RoguesGallery OpenGallery()
	{
		OpenExtras().TryPushOverlay("RoguesGalleryOverlay");
		Engine.RunSeconds(1f);
		return GameObject.Find("RoguesGalleryOverlay").GetComponent<RoguesGallery>();
	}

	static string[] Listed(RoguesGallery gallery)
	{
		// Names are sorted, so the comparisons do not depend on list order.
		return gallery.NameList.GetComponentsInChildren<NCGUIGenericUIListElement>().Select(e => e.HoverString).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void TheGalleryListsItsNamesAndTheSearchNarrowsThem()
	{
		RoguesGallery gallery = OpenGallery();
		Assert.Equal(gallery.names.Select(r => r.name).OrderBy(n => n), Listed(gallery));
		gallery.nameSearch.text = "backer 01";
		Engine.RunSeconds(1f);
		// The lowercase "backer 01" is expected to match "Backer 010" to "Backer 019"; Range(10,
		// 10) yields 10 to 19.
		Assert.Equal(Enumerable.Range(10, 10).Select(i => "Backer 0" + i), Listed(gallery));
		gallery.nameSearch.text = "";
		Engine.RunSeconds(1f);
		Assert.Equal(gallery.names.Length, Listed(gallery).Length);
		AssertNoErrors();
	}

	[Fact]
	public void ANameWithoutAPortraitShowsItsPlaque()
	{
		RoguesGallery gallery = OpenGallery();
		NCGUIGenericUIListElement[] shown = gallery.NameList.GetComponentsInChildren<NCGUIGenericUIListElement>();
		shown.Single(e => e.HoverString == "Backer 010").GetComponent<Button>().Select();
		Engine.RunSeconds(0.5f);
		// Assert.Same checks that the plaque texture itself is shown, not a copy.
		Assert.Same(gallery.goldPlaque, gallery.Portrait.overrideSprite.texture);
		shown.Single(e => e.HoverString == "Backer 001").GetComponent<Button>().Select();
		Engine.RunSeconds(0.5f);
		Assert.Same(gallery.redPlaque, gallery.Portrait.overrideSprite.texture);
		AssertNoErrors();
	}

	[Fact]
	public void NewsOpensTheNewsPageOfTheLanguage()
	{
		Engine.SystemLanguage = SystemLanguage.German;
		OpenExtras();
		Assert.True(Program.Press("News"));
		Assert.Equal(new[] { PersistentScript.GetInAppNewsURL() }, Engine.OpenedUrls);
		Assert.Contains("publisher-de", Engine.OpenedUrls[0]);
	}

	[Fact]
	public void TwelveTapsOnTheVersionThenTheLevelButtonSetTheLevelWhereContinueGoes()
	{
		// With ContinueGamePossible saved, Continue can load the level that was set.
		PlayerPrefs.SetInt("ContinueGamePossible", 1);
		PlayerPrefs.Save();
		OpenExtras();
		Text version = GameObject.Find("VersionText").GetComponent<Text>();
		// Eleven presses are not enough: LevelJump still leaves the level at 0, and only the
		// twelfth press unlocks it.
		for (int i = 0; i < 11; i++) Assert.True(Program.Press("Version"));
		Assert.True(Program.Press("LevelJump"));
		Assert.Equal(0, NCPlayerPrefs.GetInt("currentLevel"));
		Assert.True(Program.Press("Version"));
		Assert.Equal("v1.0.1", version.text);
		Assert.True(Program.Press("LevelJump"));
		Assert.Equal(2, NCPlayerPrefs.GetInt("currentLevel"));
		// Escape leaves the extras for the start menu, where Continue is pressed.
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(1f);
		Assert.True(Program.Press("Continue"));
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(5f);
		Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}
}
