using UnityEngine;
using Xunit;
using static Room;

// The room with the dealer's three-card game (started from the dealer's talk, dHombre_root topic 3
// of the test table) and the organ's dial lock.
public class MinigameTests : GameTest
{
	internal static readonly Vector3 HombreAt = new Vector3(1f, -1f, 21.5f);
	static readonly Vector3 OrganDoorAt = new Vector3(-5f, -1f, 21.5f);
	static readonly Vector3 GameAt = new Vector3(-4.11f, 1.68f, 22.0f);
	static readonly float[] SlotX = { -0.36f, 1.95f, 4.26f };
	static readonly Vector3 LockAt = new Vector3(-1.85f, 0.14f, 20f);

	// The walk of shame (28) with the dealer, Mono, a crate, the organ door, the card game and the
	// dial lock (the dialogue's tests use it too).
	internal static void WalkOfShame()
	{
		Room.Load(28, () =>
		{
			Room.Camera();
			Room.Background<WalkOfShameBG>(new Vector3(-3f, -4f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -4f, 22f), new Vector2(12f, 3f));
			Room.Hotspot<WOSHombreScript>("Hombre", HombreAt, new Vector2(1f, 2f));
			Room.Hotspot<ObjectInteractive>("Crate", new Vector3(-4f, -1f, 21.5f), new Vector2(1f, 1f));
			Room.Hotspot<WOSMonkeyScript>("Mono", new Vector3(3f, -1f, 21.5f), new Vector2(1f, 1f));
			Room.Hotspot<WOSOrganDoorScript>("OrganDoor", OrganDoorAt, new Vector2(1f, 2f));
			// The game board, parked above the view: the dealer's script and the four cards.
			GameObject board = new GameObject("MG", typeof(MoveObject));
			board.transform.position = new Vector3(-4.11f, 15f, 22f);
			new GameObject("MGBG", typeof(WOSCardGameScript)).transform.SetParent(board.transform, false);
			Card(board, "Karte", 0).enabled = false;
			Card(board, "Karte2", 1);
			Card(board, "Karte3", 2);
			Card(board, "QKarte", 0);
			// The dial lock, out of view until the organ door opens it.
			GameObject padlock = new GameObject("Lock", typeof(MoveObject));
			padlock.transform.position = new Vector3(-1.85f, 15f, 22f);
			Button<WOSLeftButtonScript>(padlock, "Left", -1f);
			Button<WOSRightButtonScript>(padlock, "Right", 1f);
			Button<WOSCloseButtonScript>(padlock, "CloseButton", 0f, -1.5f);
			new GameObject("LockDialArea", typeof(MoveObject)).transform.SetParent(padlock.transform, false);
			new GameObject("LockBodyContainer", typeof(MoveObject)).transform.SetParent(padlock.transform, false);
			new GameObject("backArrowLock", typeof(SpriteRenderer), typeof(MoveObject));
			new GameObject("DoorOpen", typeof(SpriteRenderer), typeof(MoveObject));
			new GameObject("DoorClosed", typeof(SpriteRenderer), typeof(MoveObject));
		});
		Engine.RunSeconds(4f);
	}

	static Collider Card(GameObject board, string name, int slot)
	{
		WOSCardScript card = Room.Hotspot<WOSCardScript>(name, Vector3.zero, new Vector2(1.5f, 1f));
		card.tag = "TappableTag";
		card.transform.SetParent(board.transform, false);
		card.transform.localPosition = new Vector3(SlotX[slot], -1.66f, -0.6f);
		card.transform.rotation = Quaternion.Euler(0, 0, 90f);
		return card.GetComponent<Collider>();
	}

	static void Button<T>(GameObject padlock, string name, float x, float y = 0f) where T : ObjectInteractive
	{
		T button = Room.Hotspot<T>(name, Vector3.zero, new Vector2(1f, 1f));
		button.tag = "TappableTag";
		button.transform.SetParent(padlock.transform, false);
		button.transform.localPosition = new Vector3(x, y, -0.1f);
	}

	// Asks the dealer for a game, waits out the shuffle, taps the card in the slot and lets the
	// game end to the dealer's verdict.
	static void PlayCards(int slot, string verdict)
	{
		Interact(HombreAt);
		Choose("Let's play.");
		RunUntil(() => Flag("shufflingFinished") && !BackgroundEventsClass.AnythingIsBlocked(), 30f);
		Engine.RunSeconds(0.5f);
		Tap(GameAt + new Vector3(SlotX[slot - 1], -1.66f, -0.6f));
		RunUntil(() => Bubble() == verdict, 15f);
		Assert.Equal(verdict, Bubble());
		Engine.RunSeconds(15f);
	}

	[Fact]
	public void WithoutTheChangedTuneTheCardGameLosesOnEverySlot()
	{
		WalkOfShame();
		for (int slot = 1; slot <= 3; slot++)
		{
			Calls.SetFlag("lost3Card", false);
			PlayCards(slot, "You lose, friend.");
			Assert.True(Flag("lost3Card"));
			Assert.False(Flag("monoShame"));
		}
		AssertNoErrors();
	}

	[Fact]
	public void WithTheChangedTuneTheQueenStaysInSlotOneAndWins()
	{
		WalkOfShame();
		Calls.SetFlag("changedTune", true);
		PlayCards(1, "Fair and square.");
		Assert.True(Flag("monoShame"));
		Assert.True(Flag("justSolvedShame"));
		Assert.False(Flag("lost3Card"));
		Assert.False(GameObject.Find("Hombre").GetComponent<Collider>().enabled);
		AssertNoErrors();
	}

	// Opens the lock at the organ door (only after a lost game) and presses the dial's buttons.
	static void PressDial(string presses)
	{
		Calls.SetFlag("lost3Card", true);
		Interact(OrganDoorAt);
		RunUntil(() => Vector3.Distance(GameObject.Find("Lock").transform.position, LockAt) < 0.01f, 15f);
		foreach (char press in presses)
		{
			Tap(LockAt + new Vector3(press == 'L' ? -1f : 1f, 0f, -0.1f));
			Engine.RunSeconds(1f);
		}
	}

	[Fact]
	public void TheLockOpensOnItsTuneEvenAfterWrongPresses()
	{
		WalkOfShame();
		PressDial("LRRLLRLL");
		Assert.True(Flag("changedTune"));
		RunUntil(() => Flag("monoAwakeInWOS"), 40f);
		Assert.True(Flag("monoAwakeInWOS"));
		AssertNoErrors();
	}

	[Fact]
	public void TheLockStaysShutOnAnotherOrderAndItsCloseButtonEndsIt()
	{
		WalkOfShame();
		PressDial("LLRLLR");
		Assert.False(Flag("changedTune"));
		Tap(LockAt + new Vector3(0f, -1.5f, -0.1f));
		Engine.RunSeconds(3.5f);
		Assert.True(GameObject.Find("Lock").transform.position.y > 14f);
		Assert.False(GameObject.FindWithTag("BackgroundTag").GetComponent<WalkOfShameBG>().lockVisible);
	}
}
