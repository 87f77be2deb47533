/*
 * The blue cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * current label's line when one shows, and interacting plays three fixed lines.
 */
using UnityEngine;

public class CellarBlueCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName forms the "BlueCaskLabel" setting key and the "Blue Label ..." object names
		// used by the base class.
		barrelName = "Blue";
		interactPos = new Vector3(-0.81f, -4.75f, 21.0f);
		interactDirection = "Right";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3773);
		ReadLabel();
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		MoveNellyToPosition(interactPos, true);
		// Touch blocking brackets the queued lines.
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist(interactDirection);
		QueueDisplayStringWithNumber(3774);
		QueueDisplayStringWithNumber(3775);
		QueueDisplayStringWithNumber(3776);
		QueueUnblockTouchEvent();
	}
}
