using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Room;

public class InventoryTests : GameTest
{
	static readonly Vector3 HorseshoeAt = new Vector3(-1f, -1f, 21.5f);
	static readonly Vector3 BoardAt = new Vector3(2f, 1f, 21.5f);

	// The cabin with the horseshoe and the departure board; held: items saved in the inventory before.
	void Cabin(string held = "")
	{
		foreach (string item in new[] { "Horseshoe", "Boards", "Port Rubicund Tag", "Port Rubicund Tag with Tape" }) Room.Item(item);
		Room.Item("Parcel Tape", typeof(ParcelTapeInventoryScript));
		if (held != "") PlayerPrefs.SetString("InInventory", held);
		Room.Load(3, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<CabinHorseShoeScript>("Horseshoe", HorseshoeAt, new Vector2(1f, 1f));
			Room.Hotspot<CabinDeptBoardScript>("Departure Board", BoardAt, new Vector2(1f, 1f));
		});
		Engine.RunSeconds(6f);
	}

	// The inventory GUI as the player works it (the cellar's tests use it too).

	// The inventory list's entries, as the GUI shows them.
	internal static string[] Shown()
	{
		return Object.FindObjectsOfType<NCGUIGenericUIListElement>().Where(e => e.PartOfInventory).Select(e => e.HoverString).OrderBy(s => s).ToArray();
	}

	// A click on an item in the inventory list, as the event system sends it.
	internal static void ClickItem(string item, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
	{
		NCGUIGenericUIListElement element = Object.FindObjectsOfType<NCGUIGenericUIListElement>().First(e => e.PartOfInventory && e.HoverString == item);
		element.OnPointerClick(new PointerEventData(EventSystem.current) { button = button });
		Engine.RunSeconds(0.3f);
	}

	// A tap on the inventory's pull tab, as the event system sends it: the drawer comes out with the list.
	internal static void OpenInventory()
	{
		Object.FindObjectOfType<NCGUIPullTabPanel>().OnPointerClick(new PointerEventData(EventSystem.current));
		Engine.RunSeconds(0.5f);
	}

	// On touch a tap on an item opens its picker: its hand takes the item, its eye examines it.
	internal static void TakeItem(string item)
	{
		ClickItem(item);
		Assert.True(Program.Press("InventoryPickerHand"));
		Engine.RunSeconds(0.3f);
	}

	static string Held() { return PlayerPrefs.GetString("ActiveInventory", ""); }

	[Fact]
	public void CollectingTheHorseshoePutsItInTheInventoryAndHidesItAlsoOnTheNextVisit()
	{
		Cabin();
		Interact(HorseshoeAt);
		Engine.RunSeconds(6f);
		Assert.Equal("Horseshoe", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal(new[] { "Horseshoe" }, Shown());
		Assert.False(GameObject.Find("Horseshoe").GetComponent<SpriteRenderer>().enabled);
		AssertNoErrors();

		// Back into the cabin as a room change does (through the loading scene 40).
		Object.FindObjectOfType<BackgroundEventsClass>().LoadLevelForApp(3);
		Engine.RunSeconds(8f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.False(GameObject.Find("Horseshoe").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void TheBoardsUsedOnTheDepartureBoardLeaveTheInventoryAndLevel35Loads()
	{
		Cabin("Boards");
		OpenInventory();
		TakeItem("Boards");
		Assert.Equal("Boards", Held());
		Tap(BoardAt);
		Engine.RunSeconds(8f);
		Assert.Equal(35, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal("", Held());
	}

	[Fact]
	public void AnotherItemOnTheDepartureBoardGetsItsLineAndStaysInTheInventory()
	{
		Cabin("Horseshoe;Boards");
		OpenInventory();
		TakeItem("Horseshoe");
		Tap(BoardAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("That won't fit on the board.", Bubble());
		Engine.RunSeconds(4f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(new[] { "Boards", "Horseshoe" }, Shown());
		AssertNoErrors();
	}

	// Saved items are matched by their whole name: a candle given while "Candle Melty" is held
	// is saved beside it.
	[Fact]
	public void AnItemWhoseNameIsPartOfAHeldOnesIsSavedToo()
	{
		Room.Item("Candle");
		Room.Item("Candle Melty");
		Cabin("Candle Melty");
		GameObject.FindWithTag("PersistentTag").GetComponent<AGSParser>().ParseCommand("execute.InventoryCandle(Candle)");
		Engine.RunSeconds(6f);
		Assert.Equal("Candle Melty;Candle", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal(new[] { "Candle", "Candle Melty" }, Shown());
	}

	// The village arm holds one attachment: another one used on it while the grip is mounted is
	// turned away and stays in the inventory.
	[Fact]
	public void ASecondAttachmentOnTheArmStaysInTheInventory()
	{
		Room.Item("Hook");
		PlayerPrefs.SetString("InInventory", "Hook");
		Room.Load(12, () =>
		{
			Room.Camera();
			Room.Background<BackgroundClassInteractive>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<GVillageArmScript>("Arm", BoardAt, new Vector2(1f, 1f));
		});
		Engine.RunSeconds(6f);
		Calls.SetFlag("hookOnArm", true);
		Calls.SetSettingsString("hookChosen", "Grip");
		OpenInventory();
		TakeItem("Hook");
		Tap(BoardAt);
		Engine.RunSeconds(6f);
		Assert.Equal("Hook", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal("Grip", Calls.GetSettingsString("hookChosen"));
	}

	[Fact]
	public void AnItemExaminedThroughItsPickerGetsOneOfTheBaseReplies()
	{
		Cabin("Horseshoe");
		OpenInventory();
		ClickItem("Horseshoe");
		Assert.True(Program.Press("InventoryPickerSpy"));
		Engine.RunSeconds(0.5f);
		Assert.Contains(Bubble(), new[] { "Just what it looks like.", "That won't work.", "No.", "Not a chance.", "Nope." });
		Assert.Equal("", Held());
	}

	[Fact]
	public void TheHeldTagOnTheParcelTapeRunsTheTapesScript()
	{
		Cabin("Port Rubicund Tag;Parcel Tape");
		OpenInventory();
		TakeItem("Port Rubicund Tag");
		OpenInventory();
		ClickItem("Parcel Tape");
		Engine.RunSeconds(2f);
		Assert.Equal("Port Rubicund Tag with Tape", PlayerPrefs.GetString("InInventory", ""));
		Assert.Equal(new[] { "Port Rubicund Tag with Tape" }, Shown());
		Assert.Equal("", Held());
		AssertNoErrors();
	}

	[Fact]
	public void ARightClickInTheInventoryDropsTheHeldItem()
	{
		Cabin("Horseshoe;Boards");
		OpenInventory();
		TakeItem("Horseshoe");
		OpenInventory();
		ClickItem("Boards", PointerEventData.InputButton.Right);
		Assert.Equal("", Held());
		Assert.Equal(new[] { "Boards", "Horseshoe" }, Shown());
	}

	// His talk (test table rows 2900-2901) runs ActivateSebastian after its line: he is the held
	// item, and used on a character he gets its InteractSebastian (the base line 4728). The double
	// tap that does the same is read only from a visible mouse pointer, which this touch build hides.
	[Fact]
	public void SebastianHeldAfterHisTalkAndUsedOnACharacterGivesItsLine()
	{
		Room.Load(7, () =>
		{
			Room.Camera();
			Room.Background<BackgroundClassInteractive>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<TheSebastianScript>("Sebastian", new Vector3(-2f, -1f, 21.5f), new Vector2(1f, 1f)).tag = "NPCTag";
			Room.Hotspot<ObjectInteractive>("Sailor", new Vector3(2f, -1f, 21.5f), new Vector2(1f, 2f)).tag = "NPCTag";
		});
		Engine.RunSeconds(6f);
		Interact(new Vector3(-2f, -1f, 21.5f));
		Engine.RunSeconds(6f);
		Assert.Equal("Sebastian", GameObject.FindWithTag("PersistentTag").GetComponent<PersistentScript>().GetActiveInventory());
		Tap(new Vector3(2f, -1f, 21.5f));
		Engine.RunSeconds(0.5f);
		Assert.Equal("Go on, Sebastian, ask him.", Bubble());
	}
}
