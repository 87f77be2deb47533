/*
 * Loads the cabin (level 3) with two walkways and checks where Nelly ends up after left and right
 * clicks.
 */
using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
	GameObject nelly;

	void Cabin()
	{
		Room.Load(3, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			// Floor spans x from -5 to -1 and Landing spans x from -1 to 5, both with y from -4 to
			// -2, so they meet at x = -1 and a walk onto the Landing can cross both.
			Room.Walkway("Floor", new Vector3(-3f, -3f, 22f), new Vector2(4f, 2f));
			Room.Walkway("Landing", new Vector3(2f, -3f, 22f), new Vector2(6f, 2f));
		});
		nelly = GameObject.Find("Nelly");
	}

	[Fact]
	public void ATapOnTheFarWalkwayWalksNellyThereAlongBoth()
	{
		Cabin();
		Engine.RunSeconds(6f);
		AssertNoErrors();
		Vector3 target = new Vector3(4f, -3f, 22f);
		Engine.Click(Room.Screen(target));
		Engine.RunSeconds(0.2f);
		Assert.Contains((AnimationPicker.AnimState)nelly.GetComponent<Animator>().GetInteger("State"), new[] { AnimationPicker.AnimState.StartWalk, AnimationPicker.AnimState.Walk });
		Engine.RunSeconds(6f);
		Assert.True(Vector2.Distance(nelly.transform.position, target) < 0.3f, nelly.transform.position.ToString());
		Assert.Equal(AnimationPicker.AnimState.Static, (AnimationPicker.AnimState)nelly.GetComponent<Animator>().GetInteger("State"));
		AssertNoErrors();
	}

	[Fact]
	public void ATapOutsideEveryWalkwayTakesHerToTheClosestWalkablePoint()
	{
		Cabin();
		Engine.RunSeconds(6f);
		// The point (4, 3) lies above both walkways, and the nearest walkable point is near (4,
		// -2), hence the checks for x over 3.5 and y under -1.9.
		Engine.Click(Room.Screen(new Vector3(4f, 3f, 22f)));
		Engine.RunSeconds(6f);
		Assert.True(nelly.transform.position.x > 3.5f && nelly.transform.position.y < -1.9f, nelly.transform.position.ToString());
	}

	[Fact]
	public void ARightClickLeavesHerWhereSheStands()
	{
		Cabin();
		Engine.RunSeconds(6f);
		Vector3 before = nelly.transform.position;
		// Button 1 is the right mouse button.
		Engine.Click(Room.Screen(new Vector3(4f, -3f, 22f)), 1);
		Engine.RunSeconds(3f);
		Assert.Equal(before, nelly.transform.position);
	}
}
