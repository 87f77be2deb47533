/*
 * The red cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * label's line when one shows, and interacting plays three fixed lines.
 */
using UnityEngine;

public class CellarRedCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName forms the "RedCaskLabel" setting key and the "Red Label ..." object names the
		// base class uses.
		barrelName = "Red";
		interactPos = new Vector3(4.99407f, -3.725742f, 21.0f);
		interactDirection = "RightUpward";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3780);
		ReadLabel();
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		MoveNellyToPosition(interactPos, true);
		// The block and unblock steps bracket the queued lines.
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist(interactDirection);
		QueueDisplayStringWithNumber(3781);
		QueueDisplayStringWithNumber(3782);
		QueueDisplayStringWithNumber(3783);
		QueueUnblockTouchEvent();
	}
}
