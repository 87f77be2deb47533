/*
 * Gives fixed lines for examining, clicking or using items on the envelope, with separate lines
 * while StuckInCrate is set. Only the Crate Tag item gets its own response.
 */
using UnityEngine;
using System;

public class MailroomEnvelopeScript : ObjectInteractive {
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			NellyLookingDirectionTowardsObject("Envelope");
			QueueDisplayStringWithNumber(3141);
			QueueDisplayStringWithNumber(3142);}}


	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3146);}
		else{
			QueueDisplayStringWithNumber(3147);}}


	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
		if(theAppInfos.GetActiveInventory().Equals("Crate Tag")){
			QueueDisplayStringWithNumber(3148);}
		else {
			QueueDisplayStringWithNumber(3149);}}//end of interactInventory()
}
