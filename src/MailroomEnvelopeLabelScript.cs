/*
 * Handles the envelope label. After Bloodbeard has been talked to, clicking reveals the envelope
 * and collects the label. envelopeVisible is set so that BackgroundMailroom shows the envelope
 * again on reload.
 */
using UnityEngine;
using System;

public class MailroomEnvelopeLabelScript : ObjectInteractive {
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
			// The first examine walks over to the envelope, and later ones only turn toward it.
			// The lines after this branch run either way.
			if(GetFlag("examinedMEL") == false){
				MoveNellyToPosition(new Vector3(7.08f,-4.57f,21.99f),true);
				QueueAnimationForProtagonist("RightUpward");
				SetFlag("examinedMEL",true);}
			else{
				NellyLookingDirectionTowardsObject("Envelope");}
				QueueDisplayStringWithNumber(3141);
				QueueDisplayStringWithNumber(3142);
				if(GetFlag("CrateAddressed") == false && ObjectIsInInventory("Envelope Tag")==false){
					QueueDisplayStringWithNumber(3143);}}}//end of examine()

public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		Inventory inventory = theAppInfos.GetComponent<Inventory>();
		if(GetFlag("talkedToBloodbeard") == false){
			QueueDisplayStringWithNumber(3144);}
		else if(GetFlag("CrateAddressed") == false && inventory.ObjectIsInInventory("Envelope Tag") == false){
			MoveNellyToPosition(new Vector3(7.08f,-4.57f,21.99f),true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(3145);
			QueueMakeVisibleByName("Envelope");
			QueueSetFlag("envelopeVisible",true);
			CollectToInventory();
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("ShowInvTut");}
		else if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3146);}}

		void MakeIdle(){
				QueueIdleAnimation();}
			
		void ShowInvTut(){
				QueueShowInventoryTutorial();}


		public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
				if(theAppInfos.GetActiveInventory().Equals("Dullwich Tag")){
					QueueDisplayStringWithNumber(3148);}
				else {
					QueueDisplayStringWithNumber(3149);}}//end of interactInventory()
}
