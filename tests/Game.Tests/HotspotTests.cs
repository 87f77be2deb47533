using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Room;

public class HotspotTests : GameTest
{
	static readonly Vector3 BinAt = new Vector3(2f, -1f, 21.5f);
	static readonly Vector3 CrateAt = new Vector3(-2f, -1f, 21.5f);
	static readonly Vector3 DeskAt = new Vector3(0f, 1.5f, 21.5f);

	void Cabin()
	{
		Room.Load(3, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Room.Hotspot<CabinBinScript>("Bin", BinAt, new Vector2(1f, 1f));
			Room.Hotspot<ObjectInteractive>("Crate", CrateAt, new Vector2(1f, 1f));
			Room.Hotspot<CabinDeskScript>("Desk", DeskAt, new Vector2(1f, 1f));
		});
		Engine.RunSeconds(6f);
	}

	// A tap opens the picker over the hotspot; a tap on its right half examines, its left half interacts.

	[Fact]
	public void ExaminingTheBinShowsItsLineInTheBubbleUntilItsTimeRunsOut()
	{
		Cabin();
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
		Cabin();
		GameObject nelly = GameObject.Find("Nelly");
		Interact(BinAt);
		Assert.Equal("", Bubble());
		Engine.RunSeconds(4f);
		Assert.True(Vector2.Distance(nelly.transform.position, new Vector2(0.43f, -4.57f)) < 0.3f, nelly.transform.position.ToString());
		Assert.Equal("I had a good rummage. Still rope.", Bubble());
		AssertNoErrors();
	}

	[Fact]
	public void AHotspotWithoutItsOwnInteractGivesABaseLine()
	{
		Cabin();
		Interact(CrateAt);
		Engine.RunSeconds(0.5f);
		Assert.Contains(Bubble(), new[] { "I'd rather not.", "That won't work.", "No.", "Nope." });
	}

	[Fact]
	public void TheSameHotspotTappedAgainWithinTwoSecondsDoesNothing()
	{
		Cabin();
		Examine(BinAt);
		Engine.RunSeconds(0.2f);
		Engine.Key(KeyCode.Return);
		Engine.RunSeconds(0.6f);
		Assert.Equal("", Bubble());
		Examine(BinAt);
		Engine.RunSeconds(0.2f);
		Assert.Equal("", Bubble());
		Engine.RunSeconds(1.5f);
		Examine(BinAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
	}

	[Fact]
	public void ALineTheTableLacksShowsWhatFileLoaderGivesAndTheGameGoesOn()
	{
		Cabin();
		Examine(DeskAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal(FileLoader.GetLineContent(3271), Bubble());
		Engine.RunSeconds(3f);
		Examine(BinAt);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Nothing in the bin but old rope.", Bubble());
		AssertNoErrors();
	}
}
