using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Room;

// The tweezers game (level 38) against Melly (from room 12) and Van Zandt (from room 13).
public class TweezersTests : GameTest
{
	static readonly string[] Items = { "Sword", "Eye", "Leg", "Boot", "Bottle", "Hook" };
	static readonly Vector3 TweezerAt = new Vector3(-5.16f, 2.28f, 22f);
	static readonly Vector3 BoardAt = new Vector3(2f, 0f, 21.5f);

	static GameObject Zone(string name, Vector3 at, Vector2 size, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider));
		go.transform.position = at;
		go.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 0.1f);
		go.transform.SetParent(parent);
		return go;
	}

	static Vector3 ItemAt(string item) { int i = System.Array.IndexOf(Items, item); return new Vector3(-4f + 1.6f * i, -1f, 21f); }
	static Vector3 DangerAt(string item) { return ItemAt(item) + new Vector3(0f, 1.5f, -1f); }
	static Vector3 RescueAt(string item) { return ItemAt(item) + new Vector3(0f, 4f, -1f); }

	// Level 38: the board with six items, each with its attach point and, in its "Stuff", the
	// danger edge and the rescue area; the player's tweezer with its point; the opponent's tweezer.
	static void Board()
	{
		Room.Camera();
		AmpBG game = Room.Background<AmpBG>(new Vector3(0f, -4f, 21.99f));
		game.ShowNelly = false;
		game.FullScreen = true;
		GameObject tweezer = Part("TweezerNew", TweezerAt, typeof(BoxCollider), typeof(TweezerScript));
		tweezer.tag = "DraggableTag";
		tweezer.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
		tweezer.GetComponent<TweezerScript>().Draggable = true;
		new GameObject("TweezerPoint").transform.SetParent(tweezer.transform, false);
		foreach (string item in Items)
		{
			GameObject go = Part(item, ItemAt(item), typeof(BoxCollider));
			go.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
			Zone(item + "Attach", ItemAt(item) + new Vector3(0f, 0f, -0.5f), new Vector2(0.6f, 0.6f), go.transform);
			GameObject stuff = new GameObject(item + "Stuff");
			Zone(item + "Danger", DangerAt(item), new Vector2(1.4f, 0.6f), stuff.transform);
			Zone(item + "Rescue", RescueAt(item), new Vector2(1.4f, 1f), stuff.transform);
		}
		Part("Player2", new Vector3(5f, 3f, 17f));
		Animated(Part("P2TweezerSprite", new Vector3(5f, 3f, 17f), typeof(ObjectInteractive))).transform.SetParent(GameObject.Find("Player2").transform);
		Animated(Part("Win Notice", new Vector3(0f, 0f, 18f)));
		foreach (string name in new[] { "EyeGlow", "DeviceCUArrowWin", "DeviceCUArrowLoose" }) Part(name, new Vector3(6f, -3f, 21.5f), typeof(AudioSource));
		// The device's switch, and its close-up (out of view until the switch brings it in) with
		// the switch that makes the game winnable.
		Part("Switch", new Vector3(6f, -3f, 21.5f), typeof(BoxCollider), typeof(AmpSwitchScript)).tag = "InteractiveObjectTag";
		GameObject closeUp = Part("DeviceCU", new Vector3(0f, 12f, 14f));
		GameObject switcher = Part("DeviceCUSwitch", new Vector3(0f, 12f, 13.9f), typeof(BoxCollider), typeof(AmpSwitcherScript));
		switcher.tag = "TappableTag";
		switcher.transform.SetParent(closeUp.transform);
		foreach (string name in new[] { "Player 1 Score", "Player 2 Score", "Player 2 Label", "Winner Name" }) new GameObject(name, typeof(RectTransform), typeof(Text));
	}

	// A room with the board on its table, the build's loading scene (40) and level 38.
	void Open(int level, System.Action build)
	{
		Engine.RegisterScene(38, "Tweezers", Board);
		Room.Load(level, build);
		Engine.RunSeconds(6f);
	}

	static void Table<TRoom, TBoard>() where TRoom : BackgroundClassInteractive where TBoard : ObjectInteractive
	{
		Room.Camera(typeof(FunAnimator));
		Room.Background<TRoom>(new Vector3(-1.5f, -4.4f, 21.99f));
		Room.Walkway("Floor", new Vector3(0f, -4.5f, 22f), new Vector2(16f, 2f));
		Room.Hotspot<TBoard>("Amputation", BoardAt, new Vector2(1f, 1f));
	}

	void Quartermaster() { Open(12, Table<QuartermasterBG, QuartermasterAmputationScript>); }
	static void Office() { Table<VanZandtOfficeBG, VanZandtOfficeAmputationScript>(); }

	// From a room: tap the board, pick Interact, and the tweezers game loads.
	AmpBG StartTheGame()
	{
		Interact(BoardAt);
		RunUntil(() => Level == 38, 15f);
		Assert.Equal(38, Level);
		Engine.Step();
		return GameObject.Find("Background").GetComponent<AmpBG>();
	}

	// The opponent's turn: its tweezer goes for the next item and its clip plays the take, then the
	// rescue or the drop, as the clip it was given reaches those events.
	static void OpponentTurn(AmpBG game)
	{
		RunUntil(() => game.AiActive, 10f);
		Engine.RunSeconds(3.5f);
		GameObject p2 = GameObject.Find("P2TweezerSprite");
		AnimationPicker.AnimState clip = (AnimationPicker.AnimState)p2.GetComponent<Animator>().GetInteger("State");
		p2.SendMessage("PlayerTakeObject");
		Engine.RunSeconds(0.5f);
		p2.SendMessage(clip == AnimationPicker.AnimState.Alt1 || clip == AnimationPicker.AnimState.Alt3 ? "OpponentSaveObject" : "OpponentDropObject");
		RunUntil(() => !game.AiActive, 3f);
		Engine.RunSeconds(2f);
	}

	// The player's turn: the finger takes the tweezer, moves it onto the item and on to where it goes.
	static void Carry(string item, Vector3 to)
	{
		Engine.BeginTouch(Room.Screen(TweezerAt));
		Engine.RunSeconds(0.5f);
		Engine.MovePointer(Room.Screen(ItemAt(item)));
		Engine.RunSeconds(0.3f);
		Engine.MovePointer(Room.Screen(to));
		Engine.RunSeconds(0.3f);
	}

	static void Lift()
	{
		Engine.EndTouch();
		Engine.RunSeconds(0.5f);
	}

	static string NextItem() { return Items.First(i => GameObject.Find(i).GetComponent<SpriteRenderer>().enabled); }

	[Fact]
	public void TouchingDangerWhileCarryingDropsTheItemAndLosesTheTurn()
	{
		Quartermaster();
		AmpBG game = StartTheGame();
		OpponentTurn(game);
		string item = NextItem();
		Carry(item, DangerAt(item));
		Lift();
		Assert.Null(GameObject.Find(item).transform.parent);
		Assert.True(Vector3.Distance(ItemAt(item), GameObject.Find(item).transform.position) < 0.01f);
		Assert.True(game.AiActive);
		Assert.Equal(0, game.RescuedItemsByNelly);
		Assert.Equal("Whoops, it slipped.", Bubble());
		AssertNoErrors();
	}

	// Turns until the six items are gone: the opponent's, then the player's rescue of the next item.
	static void PlayToTheEnd(AmpBG game, System.Action playersTurn)
	{
		for (int turn = 0; turn < 12 && game.RescuedItemsByNelly + game.RescuedItemsByOpponent < 6; turn++)
		{
			if (game.AiActive) OpponentTurn(game);
			else playersTurn();
		}
		Assert.Equal(6, game.RescuedItemsByNelly + game.RescuedItemsByOpponent);
	}

	static void Rescue()
	{
		string item = NextItem();
		Carry(item, RescueAt(item));
		Lift();
		Engine.RunSeconds(0.5f);
	}

	[Fact]
	public void AGameAgainstMellyIsWonAndCountsBackInTheShop()
	{
		Quartermaster();
		AmpBG game = StartTheGame();
		Assert.Equal("Melly", GameObject.Find("Player 2 Label").GetComponent<Text>().text);
		// The first turns: the opponent's, then the player's rescue, which scores and passes the turn.
		OpponentTurn(game);
		string item = NextItem();
		Carry(item, RescueAt(item));
		Lift();
		Assert.Equal(1, game.RescuedItemsByNelly);
		Assert.False(GameObject.Find(item).GetComponent<SpriteRenderer>().enabled);
		Assert.True(game.AiActive);
		Assert.Equal("1", GameObject.Find("Player 1 Score").GetComponent<Text>().text);
		PlayToTheEnd(game, Rescue);
		Assert.True(game.RescuedItemsByNelly > game.RescuedItemsByOpponent);
		Assert.True(Flag("gameAgainstMellyWon"));
		Assert.StartsWith("Nelly", GameObject.Find("Winner Name").GetComponent<Text>().text);
		RunUntil(() => Level == 12, 15f);
		Assert.Equal(12, Level);
		Engine.Step();
		Assert.True(Flag("gameMellyWon"));
		RunUntil(() => Bubble() != "", 10f);
		Assert.Equal("Beaten fair and square.", Bubble());
		AssertNoErrors();
	}

	static int Level { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

	// Van Zandt is distracted by the candle: the board shows no game, only the device, whose
	// switch makes the next game winnable; that game is won and counts back in the office.
	[Fact]
	public void AgainstVanZandtOnlyTheSwitchedDeviceMakesAWinnableGame()
	{
		Open(13, Office);
		Calls.SetFlag("AmpPlayedBefore", true); // the game against Melly came first
		Calls.SetFlag("lightingCandle", true);
		AmpBG game = StartTheGame();
		Engine.RunSeconds(4f);
		Assert.False(game.AiActive);
		Assert.False(GameObject.Find("TweezerNew").GetComponent<SpriteRenderer>().enabled);
		Interact(GameObject.Find("Switch").transform.position);
		Engine.RunSeconds(8f);
		Tap(GameObject.Find("DeviceCUSwitch").transform.position);
		RunUntil(() => Level == 13, 15f);
		Engine.RunSeconds(6f);
		Assert.True(Flag("gameWinnable"));
		game = StartTheGame();
		Assert.Equal("Van Zandt", GameObject.Find("Player 2 Label").GetComponent<Text>().text);
		PlayToTheEnd(game, Rescue);
		Assert.Equal(6, game.RescuedItemsByNelly);
		RunUntil(() => Level == 13, 15f);
		Engine.Step();
		Assert.True(Flag("gameZandtWon"));
		AssertNoErrors();
	}

	// A game against Van Zandt without gameWinnable (the board resumed with him as the opponent):
	// the rescue area takes nothing, so the player can only drop, and he rescues all six.
	[Fact]
	public void AgainstVanZandtWithoutGameWinnableThePlayerCannotWin()
	{
		Quartermaster();
		Engine.RegisterScene(13, "Room 13", Office);
		Calls.SetSettingsString("AmpPlayer", "VanZandt");
		UnityEngine.SceneManagement.SceneManager.LoadScene(38);
		Engine.RunSeconds(0.5f);
		AmpBG game = GameObject.Find("Background").GetComponent<AmpBG>();
		PlayToTheEnd(game, () =>
		{
			string item = NextItem();
			Carry(item, RescueAt(item));
			Engine.RunSeconds(1f);
			Assert.Equal("TweezerNew", GameObject.Find(item).transform.parent.name);
			Engine.MovePointer(Room.Screen(DangerAt(item)));
			Engine.RunSeconds(0.3f);
			Lift();
			Assert.Null(GameObject.Find(item).transform.parent);
		});
		Assert.Equal(0, game.RescuedItemsByNelly);
		Assert.False(Flag("gameAgainstVanZandtWon"));
		RunUntil(() => Level == 13, 15f);
		Engine.Step();
		Assert.Equal(13, Level);
		Assert.False(Flag("gameZandtWon"));
		AssertNoErrors();
	}
}
