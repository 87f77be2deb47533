/*
 * Examining the horn turns toward it and shows a line, or a stuck-in-crate line while StuckInCrate
 * is set.
 */
using UnityEngine;

public class MailroomHornScript : ObjectInteractive {
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			NellyLookingDirectionTowardsObject("Horn");
			QueueDisplayStringWithNumber(3123);}}
}
