/*
 * Sets up the clearing scene. Start restores state from flags on each load. A hurt Snowbird that
 * is not yet healed is placed and shown with its click catchers. A return visit hides Eric,
 * disables his Animator and puts the player at a fixed spot. A healed Snowbird hides the click
 * catchers. RoomFirstLoad queues the first-visit scene in which Eric walks in, acts and walks off.
 * It also sets 'beenInClearing', which Start reads to treat later loads as return visits.
 */
using UnityEngine;

public class ClearingBG : BackgroundClassInteractive
{
	private void Start()
	{
		if (GetFlag("snowbirdAttacked") && !GetFlag("snowbirdHealed"))
		{
			BeamObjectToPositionWithSize("Snowbird", new Vector3(5.4f, -4.98f, 21.99f), 1f);
			MakeVisible("Snowbird");
			MakeVisible("Clickcatchers");
		}
		if (GetFlag("beenInClearing"))
		{
			MakeInvisible("Eric", true);
			GameObject gameObject = theCalls.GameObjectFind("Eric");
			if ((bool)gameObject)
			{
				Animator component = gameObject.GetComponent<Animator>();
				// Disabling the Animator stops the hidden Eric's animation from running.
				component.enabled = false;
			}
			BeamAndResetNellyToPositionWithSize(new Vector3(0.86f, -4.96f, 21f), 0.71f);
			DoAnimationForObject("Downward", "Nelly");
		}
		if (GetFlag("snowbirdHealed"))
		{
			MakeInvisible("Clickcatchers", true);
		}
	}

	public override void RoomFirstLoad()
	{
		QueueBlockTouchEvent();
		MakeVisible("Clickcatchers");
		SetFlag("beenInClearing", true);
		SetFlag("beenToStill", true);
		MoveNPCFromPositionToGoal(new Vector3(-3.04f, -5.04f, 21.9f), theCalls.GameObjectFind("Eric"));
		QueueAnimationWithNameForObjectName("LeftUpward", "Eric");
		QueueWait(1.5f);
		QueueAnimationWithNameForObjectName("Appear", "Eric");
		QueueMakeInvisibleByName("Drip");
		QueueWait(1f);
		QueueDisplayStringWithNumber(4217);
		QueueWait(0.6f);
		QueueDisplayStringWithNumber(4313);
		QueueWait(1.5f);
		QueueMakeVisibleByName("Drip");
		QueueAnimationWithNameForObjectName("ModifiedInteract", "Eric");
		QueueWait(2f);
		// The explicit start matches the first walk's goal, so Eric leaves from where he stopped.
		MoveNPCFromPositionToGoal(new Vector3(12.34f, -4.87f, 21.9f), theCalls.GameObjectFind("Eric"), new Vector3(-3.04f, -5.04f, 21.99f));
		QueueWait(0.1f);
		QueueMakeInvisibleByName("Eric");
		QueueWait(1f);
		MoveNellyToPosition(new Vector3(0.86f, -4.96f, 21f));
		QueueUnblockTouchEvent();
	}
}
