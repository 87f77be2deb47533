/*
 * Saves the cabin from the pause menu's file panel and loads it back, both from the pause menu
 * and, after a restart, from the start menu. Along the way it checks the saves list, the
 * PlayerPrefs keys and the SAV0 file that a save writes. Cabin builds on StartMenu, and SaveAs
 * builds on OpenSavePanel. Each press is followed by RunSeconds so a menu's transition has
 * finished before the next press looks for its button. SaveAChangedGame saves one state and then
 * changes every part of it, so AssertAsSaved passes only if the load restored the saved state and
 * not the live one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests : GameTest
{
	// The start as the build has it, with the cabin (level 3) and two items, to the start menu.
	void StartMenu()
	{
		// Both item prefabs are registered before the menu is built, so the rope and hook added
		// later can be made from these paths.
		Engine.RegisterPrefab("InventoryItemPrefabs/ropePrefab", () => new GameObject("ropePrefab", typeof(SpriteRenderer)));
		Engine.RegisterPrefab("InventoryItemPrefabs/hookPrefab", () => new GameObject("hookPrefab", typeof(SpriteRenderer)));
		Room.StartMenu();
	}

	void Cabin()
	{
		StartMenu();
		Room.EnterCabin();
	}

	// Escape opens the pause menu; its Save button shows the file panel in save mode.
	static NCGUIDialogWindow OpenSavePanel()
	{
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Assert.True(Program.Press("SaveGame"));
		Engine.RunSeconds(1f);
		return GameObject.Find("FilePanelOverlay").GetComponent<NCGUIDialogWindow>();
	}

	static void SaveAs(string name)
	{
		NCGUIDialogWindow panel = OpenSavePanel();
		panel.WatchedInput.text = name;
		// The panel checks the typed name on a step, as the refused-character test shows, so a
		// step must come between typing and Accept.
		Engine.Step();
		Assert.True(Program.Press("Accept"));
		Engine.RunSeconds(1.5f);
	}

	[Fact]
	public void ASaveUnderATypedNameIsListedAndASecondSaveUnderItReusesTheSlot()
	{
		Cabin();
		NCGUIDialogWindow panel = OpenSavePanel();
		// The name field starts out filled with the current room's name.
		Assert.Equal("Cabin", panel.WatchedInput.text);
		panel.WatchedInput.text = "Harbour";
		Engine.Step();
		Assert.True(Program.Press("Accept"));
		Engine.RunSeconds(1.5f);
		// A first save goes to slot 0: its keys carry the prefix "NCP0|" and its file is SAV0 in
		// SaveFolder.
		Assert.Equal(new[] { "Harbour" }, NCPlayerPrefs.GetWrittenSaves());
		Assert.Equal(3, PlayerPrefs.GetInt("NCP0|levelToLoad"));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(SaveFolder, "SAV0")));

		panel = OpenSavePanel();
		Assert.Equal(new[] { "Harbour" }, panel.modeLists[0].List.GetComponentsInChildren<NCGUIGenericUIListElement>().Select(e => e.HoverString));
		panel.WatchedInput.text = "Harbour";
		Engine.Step();
		Assert.True(Program.Press("Accept"));
		// Accepting a name that is already listed asks to replace it, and ReplaceYes confirms. The
		// slot is reused, so the list still holds one save.
		Engine.Step();
		Assert.True(Program.Press("ReplaceYes"));
		Engine.RunSeconds(1.5f);
		Assert.Equal(new[] { "Harbour" }, NCPlayerPrefs.GetWrittenSaves());
		// NWRI0 reads 2 after the two writes to slot 0.
		Assert.Equal(2, PlayerPrefs.GetInt("NWRI0"));
		AssertNoErrors();
	}

	[Fact]
	public void ANameWithARefusedCharacterIsNotAccepted()
	{
		Cabin();
		NCGUIDialogWindow panel = OpenSavePanel();
		panel.WatchedInput.text = "Dock";
		Engine.Step();
		// A "!" is undone on the next step, which brings back the last text that was accepted.
		panel.WatchedInput.text = "Dock!";
		Engine.Step();
		Assert.Equal("Dock", panel.WatchedInput.text);
		// The field is cleared first, so the refused "a/b" falls back to an empty text and not to
		// "Dock".
		panel.WatchedInput.text = "";
		Engine.Step();
		panel.WatchedInput.text = "a/b";
		Engine.Step();
		Assert.Equal("", panel.WatchedInput.text);
		Assert.False(panel.AcceptButton.interactable);
		// Accept is not interactable, so the press's result is not asserted, and nothing is
		// written.
		Program.Press("Accept");
		Engine.RunSeconds(1.5f);
		Assert.Empty(NCPlayerPrefs.GetWrittenSaves());
	}

	static void SelectAndAccept(string name)
	{
		NCGUIGenericUIList list = GameObject.Find("LoadList").GetComponent<NCGUIGenericUIList>();
		list.GetComponentsInChildren<NCGUIGenericUIListElement>().Single(e => e.HoverString == name).GetComponent<Button>().Select();
		Engine.Step();
		// Selecting a save has to show its preview sprite before Accept is pressed.
		Assert.NotNull(GameObject.Find("Preview").GetComponent<Image>().overrideSprite);
		Assert.True(Program.Press("Accept"));
		Engine.RunSeconds(8f);
	}

	// Level 3, the flag and the rope as saved; not the flag and the hook that came later.
	void AssertAsSaved()
	{
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.True(Flag("hatchOpen"));
		Assert.False(Flag("lampLit"));
		Assert.Equal(new[] { "rope" }, Inventory.GetInventoryStatic().Keys);
		AssertNoErrors();
	}

	void SaveAChangedGame()
	{
		Cabin();
		Calls.SetFlag("hatchOpen", true);
		Inventory.StaticAddObjectByName("rope", false);
		SaveAs("Harbour");
		Calls.SetFlag("hatchOpen", false);
		Calls.SetFlag("lampLit", true);
		Inventory.StaticAddObjectByName("hook", false);
	}

	[Fact]
	public void AGameLoadsBackToItsLevelFlagAndItemWithoutTheLaterChange()
	{
		SaveAChangedGame();
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Assert.True(Program.Press("LoadGame"));
		Engine.RunSeconds(1f);
		SelectAndAccept("Harbour");
		AssertAsSaved();
	}

	[Fact]
	public void AfterARestartTheStartMenusLoadGivesTheSame()
	{
		SaveAChangedGame();
		Restart();
		StartMenu();
		Assert.True(Program.Press("Load"));
		// After Load, the test itself sends the IntroSequence event that runs the menu's
		// transition.
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(1f);
		SelectAndAccept("Harbour");
		AssertAsSaved();
	}
}
