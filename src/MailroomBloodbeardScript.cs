/*
 * Handles Bloodbeard: while StuckInCrate is set only fixed lines appear. Otherwise examining turns
 * toward him, and the first click walks over and starts his intro dialogue.
 */
using UnityEngine;

public class MailroomBloodbeardScript : ObjectInteractive {

public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(2634);}}


public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3126);}
		else if(GetFlag("talkedToBloodbeard") == false){
			MoveNellyToPosition(new Vector3(5.9f,-5.6f,21.99f),true);
			theCalls.HideTutorial("ClickBloodbeard");
			QueueBlockTouchEvent();		
			QueueAnimationForProtagonist("RightUpward");
			QueueMoveCamera(new Vector3(5.6f,-0.68f,2.0f),2.0f);
			QueueWait(0.8f);
			QueueSetFlag("talkedToBloodbeard",true);
			QueueUnblockTouchEvent();
			QueueDoDialogue("dBloodbeard_intro");}}//end of interact()
}
