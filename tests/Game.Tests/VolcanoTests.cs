/*
 * Loads the volcano crater (level 33) with hotspots for the light, three stalactites, three
 * villains, a fallen stalactite and a vent, then starts the minigame and gives Nelly the locket.
 * Each test calls Crater first, puts the locket on the light through Use or Beam, and then taps
 * hotspots through the local Interact, which pauses after each tap. Animation events on the beam
 * target are sent by hand with BeamEvent. Results are read from flags, the inventory, the bubble
 * and the beam target's animator state.
 */
using UnityEngine;
using Xunit;
using static Room;

// The volcano crater standoff (level 33): the locket's beam, the villains and the stalactites.
public class VolcanoTests : GameTest
{
	static readonly Vector3 LightAt = new Vector3(6f, 2f, 21.5f);
	static readonly Vector3 Stalac1At = new Vector3(-4f, 3f, 21.5f), Stalac2At = new Vector3(0f, 3f, 21.5f), Stalac3At = new Vector3(4f, 3f, 21.5f);
	static readonly Vector3 BaronAt = new Vector3(-7f, -1f, 21.5f), BaronessAt = new Vector3(-4.5f, -1f, 21.5f), ZandtAt = new Vector3(-2f, -1f, 21.5f);
	static readonly Vector3 FallenAt = new Vector3(2f, -1f, 21.5f), Vent4At = new Vector3(5f, -1f, 21.5f);

	// The crater after the chest's cutscene: the minigame runs and Nelly holds the locket.
	void Crater()
	{
		// Stored before Room.Load, so the value is already set while the room builds and starts.
		NCPlayerPrefs.SetInt("beenInVolcanoBefore", 1);
		Room.Load(33, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<VolcanoCraterBG>(new Vector3(6f, -3.5f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(16f, 2f));
			Room.Hotspot<VCChestScript>("Chest", new Vector3(7f, -2.5f, 21.5f), new Vector2(0.8f, 0.8f));
			Room.Hotspot<VCLightScript>("Light", LightAt, new Vector2(1f, 1f));
			Room.Hotspot<VCStalactite2Script>("stalac1", Stalac1At, new Vector2(1f, 1f));
			Room.Hotspot<VCStalactite3Script>("stalac2", Stalac2At, new Vector2(1f, 1f));
			Room.Hotspot<VCStalactite4Script>("stalac3", Stalac3At, new Vector2(1f, 1f));
			Animated(Room.Hotspot<VCBaronScript>("Baron", BaronAt, new Vector2(1f, 1f)).gameObject);
			Animated(Room.Hotspot<VCBaronessScript>("Baroness", BaronessAt, new Vector2(1f, 1f)).gameObject);
			Animated(Room.Hotspot<VCZandtScript>("Zandt", ZandtAt, new Vector2(1f, 1f)).gameObject);
			// The fallen stalactite starts with its collider disabled; the tests tap it only after
			// the third stalactite has dropped.
			Room.Hotspot<VCStalactiteFallenScript>("stalacFallen", FallenAt, new Vector2(1f, 1f)).GetComponent<Collider>().enabled = false;
			Room.Hotspot<VCVent4Script>("VCVent4", Vent4At, new Vector2(1f, 1f));
			new GameObject("ShaftOfGold", typeof(LineRenderer)).GetComponent<LineRenderer>().enabled = false;
			new GameObject("GlintlightBg", typeof(Light)).GetComponent<Light>().enabled = false;
			Animated(new GameObject("BeamTarget", typeof(ObjectInteractive)));
			foreach (string name in new[] { "NellyDecoy", "LocketGlint", "Bridge", "VentLeft", "VentMiddle", "VentRight1", "VentRight2", "PeekABoo", "StalacHitter" })
				Animated(new GameObject(name, typeof(MoveObject)));
			foreach (string name in new[] { "stalac_0_fall", "stalac_1_fall", "stalac_2_fall", "stalac0plug", "stalac1plug", "stalac2plug", "stalac3plug" })
				new GameObject(name, typeof(SpriteRenderer), typeof(MoveObject));
		});
		Engine.RunSeconds(3f);
		// Starts the minigame and adds the locket to the inventory directly, instead of going
		// through the chest's cutscene.
		GameObject.Find("Chest").GetComponent<VCChestScript>().Minigame();
		Calls.CollectToInventoryDirectly("Locket");
		Engine.RunSeconds(2f);
	}

	/// <summary>
	/// Shadows Room.Interact with a tap followed by a wait of 1.5 seconds, unless a shorter wait is
	/// given.
	/// </summary>
	static void Interact(Vector3 at, float then = 1.5f) { Room.Interact(at); Engine.RunSeconds(then); }
	/// <summary>
	/// Making the item the active inventory item first means the tap uses that item on the spot
	/// instead of plainly interacting with it.
	/// </summary>
	void Use(string item, Vector3 at) { GameObject.FindWithTag("PersistentTag").GetComponent<PersistentScript>().SetActiveInventory(item); Tap(at); Engine.RunSeconds(2.5f); }
	// The beam target's animation reaches its event: the message the engine sends.
	static void BeamEvent(string method) { GameObject.Find("BeamTarget").SendMessage(method); Engine.RunSeconds(0.35f); }

	[Fact]
	public void TheLocketOnTheLightTurnsTheBeamOnAndBlindsAVillain()
	{
		Crater();
		Interact(LightAt);
		Assert.Equal("Crater line 5009.", Bubble());
		Engine.RunSeconds(3f);
		Assert.False(Flag("rayGunning"));
		Use("Locket", LightAt);
		Assert.True(Flag("rayGunning"));
		Assert.True(GameObject.Find("ShaftOfGold").GetComponent<LineRenderer>().enabled);
		Interact(BaronAt);
		Assert.True(Flag("BaronDistracted"));
		// The blinding wears off: four seconds later, BaronDistracted is clear again.
		Engine.RunSeconds(4f);
		Assert.False(Flag("BaronDistracted"));
		AssertNoErrors();
	}

	// Tapped with the beam on, a stalactite tilts (the beam target's animation); its events drop it.
	void Beam() { Use("Locket", LightAt); }

	[Fact]
	public void FillingVentsZeroTwoAndThreeWinsTheMinigame()
	{
		Crater();
		Beam();
		Interact(Stalac1At);
		Assert.Equal((int)AnimationPicker.AnimState.Alt1, GameObject.Find("BeamTarget").GetComponent<Animator>().GetInteger("State"));
		// DropStalag1 is sent twice before vent0filled is checked.
		BeamEvent("DropStalag1");
		BeamEvent("DropStalag1");
		Assert.True(Flag("vent0filled"));
		Interact(Stalac2At);
		BeamEvent("DropStalag2");
		Assert.True(Flag("vent2filled"));
		// Zandt first: the last stalactite then tilts without overflowing, and drops the fallen one.
		Interact(ZandtAt, 0.5f);
		Interact(Stalac3At, 1.1f);
		BeamEvent("DropStalag3");
		Interact(BaronAt, 0.5f);
		Interact(BaronessAt, 0.5f);
		// With only 0.5-second waits between the villain taps, all three are blinded at once,
		// which allVillainsBlinded reports.
		Assert.True(Flag("allVillainsBlinded"));
		Interact(FallenAt);
		Engine.RunSeconds(2f);
		Assert.True(GameObject.FindWithTag("PersistentTag").GetComponent<PersistentScript>().IsInInventory("Stalactite"));
		Use("Stalactite", Vent4At);
		Engine.RunSeconds(3f);
		Assert.True(Flag("vent3filled"));
		Assert.True(Flag("winMinigame"));
		Assert.False(Flag("minigameRunning"));
		AssertNoErrors();
	}

	[Fact]
	public void AStalactiteOverAFilledVentDoesNothing()
	{
		Crater();
		// Vent 0 counts as filled from the start, so the first stalactite has nothing left to
		// fill: tapping it gives a line instead of a tilt, and its collider stays on.
		Calls.SetFlag("vent0filled", true);
		Beam();
		Interact(Stalac1At, 0.5f);
		Assert.Equal("Crater line 4370.", Bubble());
		Assert.NotEqual((int)AnimationPicker.AnimState.Alt1, GameObject.Find("BeamTarget").GetComponent<Animator>().GetInteger("State"));
		Assert.True(GameObject.Find("stalac1").GetComponent<Collider>().enabled);
		AssertNoErrors();
	}

	[Fact]
	public void TheFallenStalactiteStaysUnlessAllVillainsAreBlinded()
	{
		Crater();
		Beam();
		Interact(Stalac3At);
		BeamEvent("DropStalag3");
		Interact(BaronAt, 0.5f);
		// Only the Baron is blinded here, so tapping the fallen stalactite sets nellyPeeking, ends
		// the beam and leaves the stalactite out of the inventory.
		Interact(FallenAt);
		Assert.True(Flag("nellyPeeking"));
		Assert.False(Flag("rayGunning"));
		Assert.False(GameObject.FindWithTag("PersistentTag").GetComponent<PersistentScript>().IsInInventory("Stalactite"));
		AssertNoErrors();
	}
}
