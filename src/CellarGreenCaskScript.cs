/*
 * The green cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * label's line when one shows, and interacting plays three fixed lines.
 */
using UnityEngine;

public class CellarGreenCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName forms the "GreenCaskLabel" setting key and the "Green Label ..." object names
		// used by the base class.
		barrelName = "Green";
		interactPos = new Vector3(-5.35f, -2.36f, 21.0f);
		interactDirection = "Left";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3752);
		ReadLabel();
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		MoveNellyToPosition(interactPos, true);
		// The queued lines play between the block and unblock steps.
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist(interactDirection);
		QueueDisplayStringWithNumber(3760);
		QueueDisplayStringWithNumber(3753);
		QueueDisplayStringWithNumber(3754);
		QueueUnblockTouchEvent();
	}
}
