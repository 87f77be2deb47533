/*
 * Loads the docking board with six draggable ship plaques and six lander targets, drags plaques
 * with simulated touches, and checks the solved flag, scene changes, saved positions and the
 * logbook. Ships, Boards and Landers are index-aligned, so plaque i belongs on lander i. Plaques
 * start in a column at x = -6, y = 3 - i, z = 20, one unit nearer in z than the landers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Room;

// The docking board (level 35): the ship plaques dragged onto their landers, and the logbook.
public class DockingBoardTests : GameTest
{
	static readonly string[] Ships = { "The Wet Biscuit", "Scurillous Docks", "Port Mustard", "Guttering Howls", "The Wild Assertion", "HMS Twobyfore" };
	static readonly System.Type[] Boards = { typeof(DockingBoardBoard1Script), typeof(DockingBoardBoard2Script), typeof(DockingBoardBoard3Script),
		typeof(DockingBoardBoard4Script), typeof(DockingBoardBoard5Script), typeof(DockingBoardBoard6Script) };
	static readonly Vector3[] Landers = { new Vector3(1f, 2f, 21f), new Vector3(5.7f, 1f, 21f), new Vector3(5.7f, 2f, 21f),
		new Vector3(5.7f, -2.5f, 21f), new Vector3(1f, -2.5f, 21f), new Vector3(1f, 1f, 21f) };
	static readonly Vector3 BackAt = new Vector3(-7f, -4f, 21f), LogBookAt = new Vector3(-3f, -4f, 21f);

	void Board()
	{
		Room.Load(35, () =>
		{
			Room.Camera();
			// No Nelly is shown on this board.
			Room.Background<DockingBoardBG>(Vector3.zero).ShowNelly = false;
			for (int i = 0; i < 6; i++)
			{
				// Landers carry only a BoxCollider2D, 0.8 by 0.5, the same size as the plaque
				// colliders.
				GameObject lander = new GameObject(Ships[i] + " Lander", typeof(BoxCollider2D));
				lander.transform.position = Landers[i];
				lander.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.5f);
				GameObject ship = new GameObject(Ships[i], typeof(BoxCollider), typeof(SpriteRenderer), typeof(MoveObject), Boards[i]);
				ship.tag = "DraggableTag";
				ship.transform.position = new Vector3(-6f, 3f - i, 20f);
				ship.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.5f, 0.1f);
				// Without Draggable set, the touch would not move the plaque.
				ship.GetComponent<ObjectInteractive>().Draggable = true;
			}
			// Back and LogBook are tagged TappableTag, whereas plaques are tagged DraggableTag.
			Room.Hotspot<DockingBoardBackScript>("Back", BackAt, new Vector2(1f, 1f)).tag = "TappableTag";
			Room.Hotspot<DockingBoardLogBookScript>("LogBook", LogBookAt, new Vector2(1f, 1f)).tag = "TappableTag";
		});
		Engine.RunSeconds(12f);
	}

	// A finger put down on a plaque, moved to a point and lifted.
	static void Drag(string ship, Vector3 to)
	{
		// The touch starts wherever the plaque stands now, so Drag also works on a plaque moved
		// before. It is held 0.4 s before moving, and the 0.6 s after lifting lets the drop
		// settle.
		Engine.BeginTouch(Room.Screen(GameObject.Find(ship).transform.position));
		Engine.RunSeconds(0.4f);
		Engine.MovePointer(Room.Screen(to));
		Engine.RunSeconds(0.2f);
		Engine.EndTouch();
		Engine.RunSeconds(0.6f);
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void AllSixPlaquesOnTheirLandersSolveTheBoardAndLeadBackToTheCabin()
	{
		Board();
		for (int i = 0; i < 6; i++) Drag(Ships[i], Landers[i]);
		// The plaque has to end within 0.1 of its lander.
		Assert.True(Vector2.Distance(At(Ships[5]), Landers[5]) < 0.1f, At(Ships[5]).ToString());
		Assert.True(Flag("knowsRightShip"));
		Engine.RunSeconds(3f);
		Assert.Equal("Board line 4461.", Bubble());
		Engine.RunSeconds(20f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}

	[Fact]
	public void OnePlaqueOffItsLanderLeavesTheBoardUnsolved()
	{
		Board();
		for (int i = 0; i < 5; i++) Drag(Ships[i], Landers[i]);
		// The point lies 0.6 below the lander, beyond the collider's 0.25 half-height.
		Drag(Ships[5], Landers[5] + new Vector3(0f, -0.6f, 0f));
		Engine.RunSeconds(3f);
		Assert.False(Flag("knowsRightShip"));
		Assert.Equal(35, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void PlaquesLeftWithTheBackButtonAreThereOnTheNextVisit()
	{
		Board();
		Drag(Ships[0], Landers[0]);
		// Howls goes onto lander 4, a wrong one, so its saved position cannot be a solved one.
		Drag(Ships[3], Landers[4]);
		Vector3 biscuit = At(Ships[0]), howls = At(Ships[3]);
		Tap(BackAt);
		Engine.RunSeconds(8f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		// The x coordinate is saved times 1000 and truncated, so x = 1 is saved as 1000.
		Assert.Equal((int)(biscuit.x * 1000), PlayerPrefs.GetInt("dbBiscuitPosX"));
		// Scene 35 is loaded directly, so the positions can only come from what was saved; the
		// untouched plaque 1 stays at its start, (-6, 2, 20).
		SceneManager.LoadScene(35);
		Engine.RunSeconds(2f);
		Assert.True(Vector2.Distance(At(Ships[0]), biscuit) < 0.01f, At(Ships[0]).ToString());
		Assert.True(Vector2.Distance(At(Ships[3]), howls) < 0.01f, At(Ships[3]).ToString());
		Assert.Equal(new Vector3(-6f, 2f, 20f), At(Ships[1]));
		AssertNoErrors();
	}

	[Fact]
	public void TheLogbookOpensOnItsLastPageAndReadingItSetsKnowsBaronDest()
	{
		Board();
		Tap(LogBookAt);
		// The flag is set by the tap itself, before the engine runs on.
		Assert.True(Flag("knowsBaronDest"));
		Engine.RunSeconds(1f);
		Assert.Equal("Board line 4595.", Bubble());
		Engine.RunSeconds(6f);
		Assert.NotNull(GameObject.Find("CloseUp Log Book"));
		// After page two is chosen and the book closed, the next opening should animate from page
		// zero to two.
		Assert.True(Program.Press("GotoTwo"));
		Assert.Equal(2, Calls.GetValueForSetting("currentLogBookPage"));
		GameObject.Find("CloseUp Log Book").GetComponent<NCGUIOverlay>().CloseOverlay();
		Engine.RunSeconds(1f);
		Assert.Null(GameObject.Find("CloseUp Log Book"));
		Tap(LogBookAt);
		Engine.RunSeconds(1f);
		Assert.True(GameObject.Find("CloseUp Log Book").GetComponent<Animator>().GetBool("tPageZeroToTwo"));
		AssertNoErrors();
	}
}
