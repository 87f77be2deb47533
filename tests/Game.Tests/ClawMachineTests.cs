/*
 * Builds room 30 by hand with a crane hotspot and a claw machine whose claw, prizes and buttons
 * are all children of "MG". "MG" is parked at y 11, so everything under it moves along when it
 * slides. StartTheMachine must run before any button press; it waits until "MG" reaches the
 * origin. Tests then tap buttons, give a prize a slot with a SendMessage, and trigger the grab
 * event directly. They check the claw's position, the flags, Nelly's bubble line and where the
 * prize ends up.
 */
using UnityEngine;
using Xunit;
using static Room;

// The claw machine in the tunnel of love.
public class ClawMachineTests : GameTest
{
	/// <summary>
	/// Used both for the crane hotspot and as the point Interact aims at, so the two stay in step.
	/// </summary>
	static readonly Vector3 CraneAt = new Vector3(3f, 0f, 21.5f);
	/// <summary>
	/// Each prize gets an unanimated "&lt;name&gt;Parent" under "MG" with the animated prize as its
	/// child; the tests read the parent's height.
	/// </summary>
	static readonly string[] Prizes = { "Mono", "Lep", "Bottle", "Baron", "Coot", "Ship" };

	static GameObject Animated(string name, Vector3 at) { return Room.Animated(Part(name, at, typeof(ObjectInteractive))); }

	// The room with the crane, and the machine ("MG") above the view with its claw, prizes and
	// buttons (placed where they show once it slides down).
	void TunnelOfLove()
	{
		// Everything is placed under scene 30's builder, and the builder's six-second run lets the
		// room settle before a test acts.
		Room.Load(30, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<TunnelOfLoveBG>(new Vector3(0f, -4f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -4.5f, 22f), new Vector2(16f, 2f));
			Room.Hotspot<TOLCraneScript>("Crane", CraneAt, new Vector2(1f, 2f));
			Room.Animated(Room.Hotspot<ObjectInteractive>("Chica", new Vector3(-3f, 0f, 21.5f), new Vector2(1f, 2f)).gameObject);
			foreach (string name in new[] { "Boardwalk", "Prizes", "wb3", "Go Back", "GameDark", "MonoDark", "MonoLight", "Chute Mono" }) Part(name, new Vector3(0f, 0f, 21.8f));
			GameObject mg = Part("MG", new Vector3(0f, 0f, 21.5f));
			Part("Grabber", new Vector3(-0.95f, 1f, 20.75f), typeof(ClawControllerScript)).transform.SetParent(mg.transform);
			foreach (string name in new[] { "GrabberHand", "GrabShadow" })
			{
				GameObject claw = Animated(name, new Vector3(-0.95f, 1f, 20.7f));
				// Both the hand and its shadow carry a FoundMono bool parameter on their
				// animators.
				claw.GetComponent<Animator>().AddParameter("FoundMono", AnimatorControllerParameterType.Bool);
				claw.transform.SetParent(mg.transform);
			}
			foreach (string prize in Prizes)
			{
				GameObject parent = Part(prize + "Parent", new Vector3(0f, -2f, 21f));
				parent.transform.SetParent(mg.transform);
				Animated(prize, new Vector3(0f, -2f, 21f)).transform.SetParent(parent.transform);
			}
			string[] buttons = { "Activate", "Up", "Down", "Left", "Right" };
			for (int i = 0; i < buttons.Length; i++)
			{
				// Buttons sit two apart along y -3: Activate at x -4, Up -2, Down 0, Left 2, Right
				// 4.
				GameObject button = Part(buttons[i], new Vector3(-4f + 2f * i, -3f, 20.5f), typeof(BoxCollider), typeof(ClawActivateScript));
				button.tag = "TappableTag";
				button.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
				button.transform.SetParent(mg.transform);
				// Each button has a "Dep" twin at the same spot, also under "MG".
				Part(buttons[i] + "Dep", button.transform.position).transform.SetParent(mg.transform);
			}
			// This is moved last, after every part is parented. With "MG" at y 11 the buttons sit
			// at y 8, and they only come back to y -3 once "MG" slides to 0.
			mg.transform.position = new Vector3(0f, 11f, 21.5f);
		});
		Engine.RunSeconds(6f);
	}

	// The machine is up once the crane's interact has walked Nelly over and slid it into view.
	void StartTheMachine()
	{
		Calls.SetFlag("spokenElChica", true);
		Interact(CraneAt);
		GameObject mg = GameObject.Find("MG");
		// The slide must finish within ten seconds. The next line then checks it stopped at the
		// origin rather than passing below it.
		RunUntil(() => mg.transform.position.y < 0.0001f, 10f);
		Assert.True(Vector3.Distance(mg.transform.position, new Vector3(0f, 0f, 21.5f)) < 0.01f, mg.transform.position.ToString());
	}

	void Press(string button)
	{
		// The one-second run lets the claw finish its move before the caller reads its position.
		Tap(GameObject.Find(button).transform.position);
		Engine.RunSeconds(1f);
	}

	// The claw goes down; its hand's clip reaches the grab event.
	void Grab()
	{
		Tap(GameObject.Find("Activate").transform.position);
		Engine.RunSeconds(0.4f);
		GameObject.Find("GrabberHand").SendMessage("grabberGrab");
	}

	Vector3 Claw { get { return GameObject.Find("Grabber").transform.position; } }

	[Fact]
	public void MovingTheClawOverMonoAndGrabbingWinsTheGame()
	{
		TunnelOfLove();
		StartTheMachine();
		Press("Right");
		// Starting from x -0.95, one Right press lands the claw at x 1.
		Assert.Equal(1f, Claw.x, 2);
		// Mono is given slot 1, under the claw's new position.
		GameObject.Find("Mono").SendMessage("TOLMonoPos", 1);
		Grab();
		Engine.RunSeconds(2f);
		Assert.True(Flag("monoLove"));
		Assert.True(Flag("justSolvedLove"));
		RunUntil(() => Bubble() != "", 20f);
		Assert.Equal("A fine prize at last.", Bubble());
		// Winning fades Chica out to alpha 0 and sends "MG" back up to y 11.
		Assert.Equal(0f, GameObject.Find("Chica").GetComponent<SpriteRenderer>().material.color.a, 2);
		Assert.Equal(11f, GameObject.Find("MG").transform.position.y, 2);
		Engine.RunSeconds(5f);
		// A second try at the crane after a win gives only a refusal line.
		Interact(CraneAt);
		RunUntil(() => Bubble() != "", 8f);
		Assert.Equal("I've had my go.", Bubble());
		AssertNoErrors();
	}

	[Fact]
	public void GrabbingAnotherPrizeDropsItBackAndHidesIt()
	{
		TunnelOfLove();
		StartTheMachine();
		Press("Left");
		// Baron is given slot 1 under the claw after a Left press, so the grab picks a prize other
		// than Mono.
		GameObject.Find("Baron").SendMessage("TOLBaronPos", 1);
		Grab();
		Transform baron = GameObject.Find("BaronParent").transform;
		// The prize's parent must rise above y -0.36 within 1.5 seconds of the grab.
		RunUntil(() => baron.position.y > -0.36f, 1.5f);
		Assert.True(baron.position.y > -0.36f, baron.position.ToString());
		RunUntil(() => Bubble() != "", 2f);
		Assert.Contains(Bubble(), new[] { "Slipped right out.", "Butterfingers claw." });
		Engine.RunSeconds(1f);
		// The parent falls back to its start height of -2, and the prize's animator is left in the
		// Interact state.
		Assert.Equal(-2f, baron.position.y, 2);
		Assert.Equal((int)AnimationPicker.AnimState.Interact, GameObject.Find("Baron").GetComponent<Animator>().GetInteger("State"));
		Assert.False(Flag("monoLove"));
		AssertNoErrors();
	}

	[Fact]
	public void TheButtonsStopAtTheGridsEdge()
	{
		TunnelOfLove();
		StartTheMachine();
		Press("Left");
		Press("Left");
		// The first Left goes from -0.95 to an edge at -2.55; the second press leaves it there.
		Assert.Equal(-2.55f, Claw.x, 2);
		Press("Down");
		// The claw starts at y 1, so Down has no room and it stays there.
		Assert.Equal(1f, Claw.y, 2);
		Press("Up");
		Press("Up");
		Press("Up");
		// Three Up presses stop at the top edge, y 1.5.
		Assert.Equal(1.5f, Claw.y, 2);
		Press("Right");
		// One Right from the left edge returns the claw to -0.95.
		Assert.Equal(-0.95f, Claw.x, 2);
	}
}
