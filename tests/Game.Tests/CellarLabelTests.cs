/*
 * Builds the cellar with six casks, six hidden label sprites in front of each cask and six loose
 * labels on the floor, then puts label items from the inventory onto casks and checks what is
 * saved, shown and loaded. State passes through PlayerPrefs: "InInventory" holds the held labels,
 * separated by semicolons, and "<Colour>CaskLabel" holds the label on each cask, and Cellar seeds
 * both before the room loads. Every test calls Cellar first. PutOn then opens the inventory, takes
 * a label and taps a cask, and runs long enough for Nelly to walk there.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Room;

public class CellarLabelTests : GameTest
{
	/// <summary>
	/// Colours, CaskScripts and LabelScripts are index-aligned, so index c is the same cask in
	/// each; Labels names the six label sprites that stand in front of every cask.
	/// </summary>
	static readonly string[] Colours = { "Black", "Red", "Brown", "Yellow", "Blue", "Green" };
	static readonly string[] Labels = { "Sour", "Tipple", "Souse", "Caustic", "Ale", "Green" };
	static readonly Type[] CaskScripts = { typeof(CellarBlackCaskScript), typeof(CellarRedCaskScript), typeof(CellarBrownCaskScript), typeof(CellarYellowCaskScript), typeof(CellarBlueCaskScript), typeof(CellarGreenCaskScript) };
	static readonly Type[] LabelScripts = { typeof(CellarBlackLabelScript), typeof(CellarRedLabelScript), typeof(CellarBrownLabelScript), typeof(CellarYellowLabelScript), typeof(CellarBlueLabelScript), typeof(CellarGreenLabelScript) };
	/// <summary>
	/// Index n - 1 holds the item script of "Label n".
	/// </summary>
	static readonly Type[] ItemScripts = { typeof(Label1Script), typeof(Label2Script), typeof(Label3Script), typeof(Label4Script), typeof(Label5Script), typeof(Label6Script) };

	/// <summary>
	/// Casks stand 2 units apart along x: Black (index 0) is at x = 5 and Green (index 5) at x =
	/// -5. A colour not in Colours gives index -1 and so x = 7.
	/// </summary>
	static Vector3 CaskAt(string colour) { return new Vector3(5f - 2f * Array.IndexOf(Colours, colour), 0.5f, 21.5f); }

	// The cellar (19): the six casks, each with its six labels in front of it (hidden until one is
	// put on), and the loose labels 1-6 (their names are what a label item is looked up by).
	// held: the labels saved in the inventory; placed: "<Colour>=Label <n>" saved on the casks.
	void Cellar(string held, params string[] placed)
	{
		// The six label items are registered by name outside the load callback, before the room
		// loads.
		for (int n = 1; n <= 6; n++) Room.Item("Label " + n, ItemScripts[n - 1]);
		PlayerPrefs.SetString("InInventory", held);
		// "Black=Label 1" becomes the key "BlackCaskLabel" with the value "Label 1"; a string
		// without '=' throws on the [1].
		foreach (string p in placed) PlayerPrefs.SetString(p.Split('=')[0] + "CaskLabel", p.Split('=')[1]);
		// Scene 18 is registered so that solving the cellar has a level to load.
		Engine.RegisterScene(18, "Room 18", () => Room.Camera());
		Room.Load(19, () =>
		{
			Room.Camera();
			Room.Background<CellarBG>(new Vector3(-1.3f, -5f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(14f, 3.5f));
			for (int c = 0; c < 6; c++)
			{
				Spot(Colours[c] + " Cask", CaskAt(Colours[c]), CaskScripts[c]);
				foreach (string label in Labels)
				{
					// Sprites are named like "Blue Label Ale" and sit 0.2 lower in z than their
					// cask; Shows finds them by this name.
					GameObject go = Spot(Colours[c] + " Label " + label, CaskAt(Colours[c]) + new Vector3(0f, 0f, -0.2f), LabelScripts[c]);
					go.GetComponent<SpriteRenderer>().enabled = false;
					go.GetComponent<BoxCollider>().enabled = false;
				}
			}
			// Loose labels 5 and 6 get plain ObjectInteractive instead of a cellar label script.
			Type[] loose = { typeof(CellarLabel1Script), typeof(CellarLabel2Script), typeof(CellarLabel3Script), typeof(CellarLabel4Script), typeof(ObjectInteractive), typeof(ObjectInteractive) };
			// Label n lies at x = -6 + n, so x runs from -5 to 0; its LocalizedNameNo runs from
			// 4491 to 4496.
			for (int n = 1; n <= 6; n++)
				Spot("Label " + n, new Vector3(-6f + n, 3.5f, 21.5f), loose[n - 1]).GetComponent<ObjectInteractive>().LocalizedNameNo = 4490 + n;
		});
		Engine.RunSeconds(3f);
	}

	// A hotspot whose script is given by type.
	static GameObject Spot(string name, Vector3 at, Type script)
	{
		// Shows reads the SpriteRenderer, and the BoxCollider is what a tap hits.
		GameObject go = new GameObject(name, typeof(BoxCollider), typeof(SpriteRenderer), typeof(MoveObject), script);
		go.tag = "InteractiveObjectTag";
		go.transform.position = at;
		go.GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
		return go;
	}

	// The label taken from the inventory and used on the cask; Nelly walks there and puts it on.
	static void PutOn(string colour, int label, float seconds = 6f)
	{
		InventoryTests.OpenInventory();
		InventoryTests.TakeItem("Label " + label);
		Tap(CaskAt(colour));
		Engine.RunSeconds(seconds);
	}

	static bool Shows(string obj) { return GameObject.Find(obj).GetComponent<SpriteRenderer>().enabled; }

	[Fact]
	public void TheSixRightLabelsOnTheSixCasksSolveItAndLevel18Loads()
	{
		// Cask c takes label c + 1. Only the first five go on inside the loop, so that the puzzle
		// can be checked as still unsolved before the sixth.
		Cellar("Label 1;Label 2;Label 3;Label 4;Label 5;Label 6");
		int[] right = { 1, 2, 3, 4, 5, 6 };
		for (int c = 0; c < 5; c++)
		{
			PutOn(Colours[c], right[c]);
			Assert.Equal("Label " + right[c], PlayerPrefs.GetString(Colours[c] + "CaskLabel", ""));
			Assert.True(Shows(Colours[c] + " Label " + Labels[c]));
		}
		Assert.False(Flag("labelSolved"));
		PutOn("Green", 6);
		// Solving, and the load of level 18 that follows it, take longer than the walk.
		Engine.RunSeconds(10f);
		Assert.True(Flag("labelSolved"));
		Assert.Equal(18, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("", PlayerPrefs.GetString("InInventory", ""));
		AssertNoErrors();
	}

	[Fact]
	public void AWrongLabelOnOneCaskLeavesItUnsolved()
	{
		// Blue gets Label 2 and Red already holds Label 5, so the set is not in the solved order.
		Cellar("Label 2", "Black=Label 1", "Brown=Label 3", "Yellow=Label 4", "Red=Label 5", "Green=Label 6");
		// A run of zero seconds lets RunUntil catch the bubble as soon as it appears.
		PutOn("Blue", 2, 0f);
		RunUntil(() => Bubble() != "", 6f);
		Assert.Equal("The casks still look wrong.", Bubble());
		Assert.Equal("Label 2", PlayerPrefs.GetString("BlueCaskLabel", ""));
		Engine.RunSeconds(6f);
		Assert.False(Flag("labelSolved"));
		Assert.Equal(19, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void ALabelTakenBackReturnsToTheInventoryAndLeavesItsCaskEmpty()
	{
		// Black already holds Label 1, so its "Sour" sprite shows at load.
		Cellar("", "Black=Label 1");
		Assert.True(Shows("Black Label Sour"));
		Interact(CaskAt("Black"));
		Engine.RunSeconds(8f);
		Assert.Equal("Label 1", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal(new[] { "Label 1" }, InventoryTests.Shown());
		// The default "x" tells a key emptied to "" apart from a key that is missing.
		Assert.Equal("", PlayerPrefs.GetString("BlackCaskLabel", "x"));
		Assert.False(Shows("Black Label Sour"));
		AssertNoErrors();
	}

	[Fact]
	public void LabelsPutOnStayOnTheirCasksOnTheNextVisit()
	{
		Cellar("Label 3");
		PutOn("Brown", 3);
		// Out and back in as a room change does (through the loading scene 40).
		UnityEngine.Object.FindObjectOfType<BackgroundEventsClass>().LoadLevelForApp(19);
		// The room counts as reloaded only once Nelly exists in it too.
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 19 && GameObject.Find("Nelly") != null, 10f);
		Engine.RunSeconds(1f);
		// Label 3 is shown by the third sprite name, "Souse".
		Assert.True(Shows("Brown Label Souse"));
		Assert.False(Shows("Brown Label Sour"));
		Assert.Equal("", PlayerPrefs.GetString("InInventory", ""));
	}

	[Fact]
	public void TheLabelsOnTheFloorArePickedUpIntoTheInventory()
	{
		Cellar("");
		// The point is label 2's (x = -6 + 2); the assertion expects labels 5 and 6 in the
		// inventory as well.
		Interact(new Vector3(-4f, 3.5f, 21.5f));
		Engine.RunSeconds(8f);
		Assert.Equal(new[] { "Label 2", "Label 5", "Label 6" }, InventoryTests.Shown());
		Assert.False(Shows("Label 2"));
		// A label picked up is recorded as the flag "<name>Invisible".
		Assert.True(Flag("Label 2Invisible"));
		AssertNoErrors();
	}
}
