/*
 * Chica hotspot. Interacting walks over, queues the "spokenElChica" flag that TOLCraneScript needs
 * before the claw game can start, turns both characters toward each other and opens the
 * "dChica_root" dialogue.
 */
using UnityEngine;

public class TOLChicaScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3076);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition(new Vector3(-0.7696003f, -5.394114f, 21.9f), true);
		QueueSetFlag("spokenElChica",true);
		QueueAnimationForProtagonist("RightUpward");
		QueueAnimationWithNameForObjectName("Left","Chica");
		QueueDoDialogue("dChica_root");
	}
}
