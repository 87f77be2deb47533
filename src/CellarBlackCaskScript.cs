/*
 * The black cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * label's line when a label shows, and interacting plays fixed lines.
 */
using UnityEngine;

public class CellarBlackCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName builds the "BlackCaskLabel" setting key and the "Black Label ..." object
		// names the base class uses.
		barrelName = "Black";
		interactPos = new Vector3(6.009867f, -3.43f, 21.0f);
		interactDirection = "Upward";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3787);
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
