/*
 * Handles the Dullwich address label on the crate, sharing its flags with MailroomBoxLidScript.
 * After Bloodbeard has been talked to it can be taken into inventory, and using the taped Port
 * Rubicund tag on it sets CrateAddressed.
 */
using UnityEngine;
using System;

public class MailroomCrateLabelScript : ObjectInteractive {

public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("talkedToBloodbeard") == false){
			QueueDisplayStringWithNumber(3098);}
		else if(GetFlag("CrateAddressed") == false){
			MoveNellyToPosition(new Vector3(4.24f,-4.4f,21.99f),true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Upward");
			QueueHalflongInteractAnimation();
			QueuePlop();
			CollectToInventoryWithoutAnimating();
			QueueSetFlag("takenDullwichTag",true);
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3137);
			QueueUnblockTouchEvent();
			// The first pickup runs the inventory tutorial and sets showClueTagAfterwards. Later
			// pickups show the Clue tutorial directly.
			if(GetFlag("InvTutSeen") == false){
				QueueInvokeInThisObject("ShowInvTut");}
			else {
				QueueInvokeInThisObject("ShowRightClickTutorial");}}
		else {
			QueueDisplayStringWithNumber(3138);}}
		
void ShowInvTut(){
		SetFlag("showClueTagAfterwards",true);
		QueueShowInventoryTutorial();}

void ShowRightClickTutorial(){
		TutorialManager.ShowTutorial("Clue");}

public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			// Only the first examine walks the protagonist to the label.
			if(GetFlag("lookedAtLabelBox") == false){
				MoveNellyToPosition(new Vector3(5.5f,-5.1f,21.99f),true);
				SetFlag("lookedAtLabelBox",true);}
			NellyLookingDirectionTowardsThisObject();
			if(GetFlag("CrateAddressed") == false){
				QueueDisplayStringWithNumber(3102);}
			else{
				QueueDisplayStringWithNumber(3103);}}}//end of examine()


public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
		// Reads the active item from theAppInfos rather than the activeInventory argument. Mirrors
		// the crate lid's taped-tag branch, but here the Dullwich Tag is also collected.
		if(theAppInfos.GetActiveInventory().Equals("Port Rubicund Tag with Tape")){
			MoveNellyToPosition(new Vector3(5.52f,-4.75f,21.99f),true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("LeftUpward");
			if(GetFlag("takenDullwichTag") == false){
				QueueHalflongInteractAnimation();
				QMakeInvisibleByName("Dullwich Tag");
				QueueWait(1.0f);}
			
			QueueHalflongInteractAnimation();
			QueueDoSoundEffect("tape_use","Crate");
			QueueMakeOnlyVisibleByName("Dullwich Tag");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3110);
			ResetActiveItemInInventory();
			theCalls.QueueRemoveFromInventory("Port Rubicund Tag with Tape");
			CollectToInventory("Dullwich Tag");
			QueueSetFlag("CrateAddressed",true);
			QueueUnblockTouchEvent();}
		else if(theAppInfos.GetActiveInventory().Equals("Port Rubicund Tag")){
			MoveNellyToPosition(new Vector3(5.52f,-4.75f,21.99f));
			QueueAnimationForProtagonist("LeftUpward");
			QueueDisplayStringWithNumber(4803);}
		else {
			QueueDisplayStringWithNumber(3149);}}
}
