/*
 * Talking sets talkingToLucky, walks the character to the stand and faces up and right. Until
 * admiralWonRace is set, the dLucky_root dialogue opens; once RacesBG sets it after a WoeBeGone
 * win, three fixed lines replace the dialogue.
 */
using UnityEngine;

public class RacesLuckyScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2671);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		SetFlag("talkingToLucky", true);
		MoveNellyToPosition(new Vector3(6.08f, 0.0125f, 20), true);
		QueueAnimationForProtagonist("RightUpward");
		QueueAnimationWithNameForObjectName("ModifiedIdle", "Lucky");
		if (!GetFlag("admiralWonRace"))
		{
			QueueDoDialogue("dLucky_root");
		}
		else 
		{
			QueueDisplayStringWithNumber(2672);
			QueueDisplayStringWithNumber(2673);
			QueueDisplayStringWithNumber(2674);
		}
	}
}
