/*
 * The brown cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * label's line when one shows, and interacting plays lines with a turn partway.
 */
using UnityEngine;

public class CellarBrownCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName forms the "BrownCaskLabel" setting key and the "Brown Label ..." object names
		// the base class relies on.
		barrelName = "Brown";
		interactPos = new Vector3(-0.12f, -3.68f, 21.0f);
		interactDirection = "LeftUpward";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3759);
		ReadLabel();
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		MoveNellyToPosition(interactPos, true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist(interactDirection);
		QueueDisplayStringWithNumber(3760);
		QueueDisplayStringWithNumber(3761);
		QueueDisplayStringWithNumber(3762);
		// The facing changes to downward before the last two lines.
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3763);
		QueueDisplayStringWithNumber(3764);
		QueueUnblockTouchEvent();
	}
}
