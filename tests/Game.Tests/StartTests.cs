/*
 * Starts the game from its first scene and from typed command lines. A fresh start passes through
 * scene 43, HexEntry, and ends on scene 0 with the intro sequence. Only StartGame is enabled
 * there, since there is no save. Lines hands each string to Program.Run split on spaces, so "type
 * NameSearch backer 01" arrives as four words. One run saves a game, switches the language,
 * searches the gallery and loads the save by its name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FreshStartReachesTheStartMenuThroughHexEntry()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		// On failure, the whole engine log is shown.
		Assert.True(Engine.Log.Contains("Scene loaded: 43 HexEntry"), string.Join("\n", Engine.Log));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
		// With no save yet, Continue and Load stay disabled.
		Assert.False(GameObject.Find("Continue").GetComponent<Button>().enabled);
		Assert.False(GameObject.Find("Load").GetComponent<Button>().enabled);
		Assert.True(GameObject.Find("StartGame").GetComponent<Button>().enabled);
		AssertNoErrors();
	}

	static void Lines(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line.Split(' '));
	}

	// The start's typed lines reach the menus' controls: a saved game, then from the start menu
	// the settings' toggle, the gallery's search and the save picked by its name.
	[Fact]
	public void TypedLinesSetTheLanguageSearchTheGalleryAndLoadASaveByItsName()
	{
		Room.StartMenu();
		Room.EnterCabin();
		Lines("key Escape", "wait 0.5", "press SaveGame", "wait 1", "type SaveName Harbour", "press Accept", "wait 1.5");
		Assert.Equal(new[] { "Harbour" }, NCPlayerPrefs.GetWrittenSaves());
		Lines("key Escape", "wait 0.5", "press QuitToStartMenu", "wait 8");

		Lines("press Settings", "event IntroSequence TriggerPrimedTransition", "wait 1", "press ToggleDE");
		Assert.Equal("DE", PlayerPrefs.GetString("systemLanguage"));
		Lines("key Escape", "wait 2", "press Extras", "event IntroSequence TriggerPrimedTransition", "wait 1", "press RoguesGallery", "wait 1", "type NameSearch backer 01", "wait 1");
		// The search "backer 01" lists ten names, Backer 010 to 019. They are sorted first because
		// the list's order is not checked.
		Assert.Equal(Enumerable.Range(10, 10).Select(i => "Backer 0" + i), GameObject.Find("NameList").GetComponentsInChildren<NCGUIGenericUIListElement>().Select(e => e.HoverString).OrderBy(n => n));

		// Two Escapes back out of the gallery and then out of the extras menu.
		Lines("key Escape", "wait 1", "key Escape", "wait 2", "press Load", "event IntroSequence TriggerPrimedTransition", "wait 1", "press Harbour", "press Accept", "wait 8");
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}
}
