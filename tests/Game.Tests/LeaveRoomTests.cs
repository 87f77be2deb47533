using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Room;

public class LeaveRoomTests : GameTest
{
	static readonly Vector3 DoorAt = new Vector3(-1f, 0.5f, 21.5f);
	static readonly Vector3 BoardAt = new Vector3(2f, 1f, 21.5f);

	// The cabin with its door and the departure board; the quay (2), and the docking board (35)
	// with only a camera.
	void Cabin(string held = "", float settle = 6f)
	{
		Room.Item("Boards");
		if (held != "") PlayerPrefs.SetString("InInventory", held);
		Engine.RegisterScene(2, "Room 2", () =>
		{
			Room.Camera();
			Room.Background<BackgroundRQ>(new Vector3(0f, -3f, 21.99f));
			Room.Walkway("Quay", new Vector3(0f, -1f, 22f), new Vector2(10f, 4f));
		});
		Engine.RegisterScene(35, "Room 35", () => Room.Camera());
		Room.Load(3, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<CabinDoorScript>("Door", DoorAt, new Vector2(1f, 2f)).gameObject.AddComponent<Animator>();
			Room.Hotspot<CabinDeptBoardScript>("Departure Board", BoardAt, new Vector2(1f, 1f));
		});
		Engine.RunSeconds(settle);
	}

	static int[] ScenesLoaded()
	{
		return Engine.Log.Where(l => l.StartsWith("Scene loaded: ")).Select(l => int.Parse(l.Split(' ')[2])).ToArray();
	}

	[Fact]
	public void TheCabinDoorOpenedThenUsedLeadsThroughTheLoadingSceneToTheQuay()
	{
		Cabin();
		Interact(DoorAt);
		Engine.RunSeconds(5f);
		Interact(DoorAt);
		Engine.RunSeconds(8f);
		Assert.Equal(new[] { 0, 3, 40, 2 }, ScenesLoaded());
		Assert.Equal(3, PlayerPrefs.GetInt("previousRoom", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel", 0));
		Assert.True(Flag("RubicundQuaySeenBefore"));
		AssertNoErrors();
	}

	// An exit on this touch build: the first tap shows the exit picker, a tap on it runs the exit's
	// script, which walks Nelly out and loads the next room.
	[Fact]
	public void AnExitTakesATapForItsPickerAndOneOnItThenLoadsTheNextRoom()
	{
		Vector3 exitAt = new Vector3(4f, -2f, 21.5f);
		Room.Load(21, () =>
		{
			Room.Camera();
			Room.Background<BackgroundClassInteractive>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(12f, 3f));
			Room.Hotspot<JunkShopExitScript>("Shop Door", exitAt, new Vector2(1f, 1f)).gameObject.tag = "ExitTag";
		});
		Engine.RunSeconds(3f);
		Tap(exitAt);
		Assert.True(Vector2.Distance(GameObject.Find("ExitPicker(Clone)").transform.position, exitAt) < 1.5f);
		Assert.True(Vector2.Distance(GameObject.Find("Picker(Clone)").transform.position, exitAt) > 1.5f);
		Tap(exitAt + new Vector3(-0.5f, 0.3f, 0));
		Engine.RunSeconds(10f);
		Assert.Equal(new[] { 0, 21, 40, 22 }, ScenesLoaded());
		Assert.Equal(21, PlayerPrefs.GetInt("previousRoom", 0));
		Assert.Equal(22, PlayerPrefs.GetInt("currentLevel", 0));
		AssertNoErrors();
	}

	// In the cabin with the boards and the mess cleared: from the cabin's departure board to the
	// docking board (35), and back as the docking board's back button does.
	void ToTheDockingBoardAndBack()
	{
		Calls.SetFlag("clearedMess", true);
		Interact(BoardAt);
		Engine.RunSeconds(8f);
		Assert.Equal(35, SceneManager.GetActiveScene().buildIndex);
		Object.FindObjectOfType<BackgroundEventsClass>().LoadLevelForApp(3, false, 1f);
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 8f);
		Assert.Equal(new[] { 0, 3, 40, 35, 40, 3 }, ScenesLoaded());
	}

	[Fact]
	public void BackFromTheDockingBoardNellyStandsWhereTheCabinPutsHer()
	{
		Cabin("Boards");
		ToTheDockingBoardAndBack();
		Engine.RunSeconds(3f);
		Assert.Equal(35, PlayerPrefs.GetInt("previousRoom", 0));
		Vector3 nelly = GameObject.Find("Nelly").transform.position;
		Assert.True(Vector2.Distance(nelly, new Vector2(1.17f, -4.55f)) < 0.05f, nelly.ToString());
		AssertNoErrors();
	}

	[Fact]
	public void TheCabinsFirstVisitSceneRunsOnTheFirstVisitOnly()
	{
		Cabin("Boards", 0f);
		// The first-visit scene holds the player's input while it plays.
		Engine.RunSeconds(1.5f);
		Assert.True(BackgroundEventsClass.TouchIsBlocked());
		Assert.True(Flag("3beenBefore"));
		Engine.RunSeconds(4f);
		ToTheDockingBoardAndBack();
		Engine.RunSeconds(1.5f);
		Assert.False(BackgroundEventsClass.TouchIsBlocked());
	}
}
