/*
 * The yellow cask gives GeneralLabelScript its name, stand point and facing; examining adds the
 * label's line when one shows, and interacting plays lines with a turn partway.
 */
using UnityEngine;

public class CellarYellowCaskScript : GeneralLabelScript {

	void Start()
	{
		// barrelName forms the "YellowCaskLabel" setting key and the "Yellow Label ..." object
		// names used by the base class.
		barrelName = "Yellow";
		interactPos = new Vector3(-0.12f, -3.68f, 21.0f);
		interactDirection = "Upward";
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3769);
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
		// The facing changes to downward before the final two lines.
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3763);
		QueueDisplayStringWithNumber(3764);
		QueueUnblockTouchEvent();
	}
}
