/*
 * Gives lines for the island, with fixed replies while StuckInCrate is set. Clicking first walks
 * to the island, then turns the protagonist up and later down between two lines.
 */
using UnityEngine;

public class MailroomIslandScript : ObjectInteractive {
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3119);}}


	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3126);}
		else{
			MoveNellyToPosition(new Vector3(-2.784f,-3.665503f,21.99f),true);
			QueueAnimationForProtagonist("Upward");
			QueueDisplayStringWithNumber(3117);
			QueueAnimationForProtagonist("Downward");
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(3118);}}
}
