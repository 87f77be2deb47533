/*
 * Gives lines for the lantern, with fixed replies while StuckInCrate is set. Clicking turns toward
 * it in either case, while examining does not turn at all.
 */
using UnityEngine;

public class MailroomLanternScript : ObjectInteractive {

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3126);}
		else{
			QueueWait(0.5f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3127);}}


	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			QueueDisplayStringWithNumber(3128);}}
}
