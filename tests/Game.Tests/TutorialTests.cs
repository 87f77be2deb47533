/*
 * Tests tutorial popups, hotspot marks and the map key in the cabin. Cabin loads the room and then
 * puts the pointer on a floor point. A tutorial is recorded as seen in NCPlayerPrefs as soon as it
 * shows, and after that it does not show again. Space and the hint button both mark the room's two
 * hotspots, and the marks are turned off after their time. M opens the map only once both the
 * second-act flag and the map flag are set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	void Cabin()
	{
		Room.Cabin(false);
		Engine.MovePointer(Room.Screen(new Vector3(0f, -3.5f, 22f)));
	}

	[Fact]
	public void ATutorialShowsTheFirstTimeAndNotAgainInTheSameSavedGame()
	{
		Cabin();
		TutorialManager.ShowTutorial("Clue");
		Engine.RunSeconds(0.5f);
		Assert.NotNull(GameObject.Find("TutorialPopupClue"));
		// ClueSeen is written as soon as the popup shows, before it is dismissed.
		Assert.Equal(1, NCPlayerPrefs.GetInt("ClueSeen", 0));
		Engine.RunSeconds(1f);
		Assert.True(Program.Press("FreeToScene"));
		Engine.RunSeconds(1f);
		Assert.Null(GameObject.Find("TutorialPopupClue"));
		TutorialManager.ShowTutorial("Clue");
		Engine.RunSeconds(0.5f);
		// With ClueSeen already set, asking again shows nothing.
		Assert.Null(GameObject.Find("TutorialPopupClue"));
		AssertNoErrors();
	}

	[Fact]
	public void HideTutorialNoteTakesAShownNoteAway()
	{
		Cabin();
		TutorialManager.ShowTutorial("Map");
		Engine.RunSeconds(0.5f);
		Assert.NotNull(GameObject.Find("TutorialPopupMap"));
		GameObject.FindWithTag("PersistentTag").GetComponent<Gui>().HideTutorialNote();
		Engine.RunSeconds(0.2f);
		Assert.Null(GameObject.Find("TutorialPopupMap"));
		// Taking the note away leaves time running at its normal scale of 1.
		Assert.Equal(1f, Time.timeScale);
		AssertNoErrors();
	}

	[Fact]
	public void SpaceMarksTheRoomsHotspotsAndTheMarksGoAfterTheirTime()
	{
		Cabin();
		Engine.Key(KeyCode.Space);
		Engine.RunSeconds(1.6f);
		Renderer[] marks = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name.StartsWith("TheX")).ToArray();
		// The cabin has two hotspots, and one mark sits on the bin.
		Assert.Equal(2, marks.Length);
		Assert.All(marks, m => Assert.True(m.enabled));
		Assert.Contains(marks, m => Vector2.Distance(m.transform.position, Room.BinAt) < 0.1f);
		Engine.RunSeconds(3f);
		// By about 4.6 seconds after Space the marks still exist but are disabled.
		Assert.All(marks, m => Assert.False(m.enabled));
		AssertNoErrors();
	}

	[Fact]
	public void MOpensTheMapOnlyInTheSecondActWithTheMap()
	{
		Cabin();
		Calls.SetFlag("inSecondAct", true);
		Engine.Key(KeyCode.M);
		// The second-act flag alone is not enough: neither M nor MapButton opens the map without
		// gotMap.
		Program.Press("MapButton");
		Engine.RunSeconds(0.5f);
		Assert.Null(GameObject.Find("MapOverlay"));
		Calls.SetFlag("gotMap", true);
		Engine.Key(KeyCode.M);
		Engine.RunSeconds(0.5f);
		Assert.NotNull(GameObject.Find("MapOverlay"));
		AssertNoErrors();
	}

	[Fact]
	public void TheHintButtonMarksTheHotspotsAsSpaceDoes()
	{
		Cabin();
		Assert.True(Program.Press("hintButton"));
		Engine.RunSeconds(1.6f);
		// The hint button gives the same two enabled marks as Space.
		Assert.Equal(2, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name.StartsWith("TheX") && r.enabled));
	}
}
