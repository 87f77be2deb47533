/*
 * Checks the cabin's hotspots by tapping their pickers and reading the speech bubble: each line's
 * text, how long it shows, the walk before an interaction and the delay before a hotspot answers
 * again. Each test first builds the cabin with the desk and lets it settle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Room;

public class HotspotTests : GameTest
{
	// A tap opens the picker over the hotspot; a tap on its right half examines, its left half interacts.

	[Fact]
	public void ExaminingTheBinShowsItsLineInTheBubbleUntilItsTimeRunsOut()
	{
		Cabin(true);
		Examine(BinAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		Engine.RunSeconds(6f);
		Assert.Equal("", Bubble());
		AssertNoErrors();
	}

	[Fact]
	public void InteractingWithTheBinWalksNellyThereFirstThenShowsItsLine()
	{
		Cabin(true);
		GameObject nelly = GameObject.Find("Nelly");
		Interact(BinAt);
		// No line yet: an interaction shows its line only after Nelly has walked to the bin.
		Assert.Equal("", Bubble());
		Engine.RunSeconds(4f);
		Assert.True(Vector2.Distance(nelly.transform.position, new Vector2(0.43f, -4.57f)) < 0.3f, nelly.transform.position.ToString());
		Assert.Equal("I had a good rummage. Still rope.", Bubble());
		AssertNoErrors();
	}

	[Fact]
	public void AHotspotWithoutItsOwnInteractGivesABaseLine()
	{
		Cabin(true);
		Interact(CrateAt);
		Engine.RunSeconds(0.5f);
		// Which base line shows can vary, so any of these passes.
		Assert.Contains(Bubble(), new[] { "I'd rather not.", "That won't work.", "No.", "Nope." });
	}

	[Fact]
	public void TheSameHotspotTappedAgainWithinTwoSecondsDoesNothing()
	{
		Cabin(true);
		Examine(BinAt);
		Engine.RunSeconds(0.2f);
		// Return ends the first line, so an empty bubble below means the repeated tap gave
		// nothing.
		Engine.Key(KeyCode.Return);
		Engine.RunSeconds(0.6f);
		Assert.Equal("", Bubble());
		Examine(BinAt);
		Engine.RunSeconds(0.2f);
		Assert.Equal("", Bubble());
		Engine.RunSeconds(1.5f);
		// By now the two seconds since the first tap are over, so the line shows again.
		Examine(BinAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
	}

	// The desk's line 3271 has an empty row in the test table.
	[Fact]
	public void ALineTheTableLeavesBlankShowsAnEmptyBubbleAndTheGameGoesOn()
	{
		Cabin(true);
		Examine(DeskAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("", Bubble());
		Engine.RunSeconds(3f);
		// The bin still answers after the blank line.
		Examine(BinAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		AssertNoErrors();
	}
}
