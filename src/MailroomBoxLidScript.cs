/*
 * Runs the crate puzzle: open the lid with the letter opener, address the crate with the taped
 * tag, climb in, then escape with the twisted opener into a level load. Interact and
 * InteractInventory choose a branch from the flags CrateOpen, CrateAddressed, takenDullwichTag and
 * StuckInCrate. GetInCrate2 sets StuckInCrate and schedules RemindOfAirholes, which
 * BackgroundMailroom.GotoBox also calls on reload. The escape then goes through LevelSwitch1 and
 * LevelSwitch2.
 */
using UnityEngine;
using System;

public class MailroomBoxLidScript : ObjectInteractive {

/// <summary>
/// Set true when the escape starts and cleared in RemindOfAirholes and LevelSwitch2; while true,
/// the escape branch and the climb-in branch do nothing.
/// </summary>
private bool gettingInCrate;

/// <summary>
/// One extra line is queued when the crate is unaddressed with the Dullwich tag still on it, or
/// when it is addressed. If the tag was taken but the crate is not yet addressed, only 3101 shows.
/// </summary>
public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3100);}
		else{
			NellyLookingDirection(new Vector3(3.61f,-1.7f,21.99f));
			QueueDisplayStringWithNumber(3101);
			if(GetFlag("CrateAddressed") == false && GetFlag("takenDullwichTag") == false){
				QueueDisplayStringWithNumber(3102);}
			else if(GetFlag("CrateAddressed")){
				QueueDisplayStringWithNumber(3103);}}}//end of examine()

/// <summary>
/// Climbing in needs the lid open and the crate addressed. An open but unaddressed crate gives a
/// line that depends on whether the Dullwich tag was taken. Before Bloodbeard has been talked to,
/// the closed lid only gives a refusal.
/// </summary>
public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3091);}
		else if(GetFlag("CrateOpen")){
			if(GetFlag("CrateAddressed")){
				if(gettingInCrate == false){
					QueueBlockTouchEvent();
					QAnimForProtagonist("Downward");
					QueueDisplayStringWithNumber(3092);
					QueueDisplayStringWithNumber(3093);
					QueueSetFlag("gettingInCrate",true);
					QueueMoveCamera(new Vector3(2.0f,-0.5f,0f),2.0f);
					MoveNellyToExactPositionAndSize(new Vector3(2.84f,-4.0f,21.99f),0.85f);
					QueueInvokeInThisObject("GetInCrate2");}}
			else if(GetFlag("takenDullwichTag")){
				QueueDisplayStringWithNumber(3096);}
			else {
				QueueDisplayStringWithNumber(3097);}}
		else if(GetFlag("talkedToBloodbeard") == false){
			QueueDisplayStringWithNumber(3098);}
		else {
			// Walks to the front of the closed crate. The current x is kept only if it lies
			// strictly between 4.1 and 4.3 (e.g. 4.2 stays 4.2); otherwise x becomes 4.0, as it
			// does when there is no mover. y is always -4.4.
			MoveObject theNellyObject = theCalls.GetNellyMover();
			if (theNellyObject){
				float xPos = theNellyObject.GetPosition().x;
				if(xPos > 4.1f && xPos < 4.3f){
					MoveNellyToPosition(new Vector3(xPos,-4.4f,21.99f),true);}
				else {
					MoveNellyToPosition(new Vector3(4.0f,-4.4f,21.99f),true);}}
			else {
				MoveNellyToPosition(new Vector3(4.0f,-4.4f,21.99f),true);}
			QueueAnimationForProtagonist("Upward");
			QueueInteractAnimation();
			QueueDisplayStringWithNumber(3099);}}//end of interact()



/// <summary>
/// Called from the queue after the climb-in walk. Hides the shadow, stops protagonist and camera
/// movement, draws at sorting order 15, turns StuckInCrate on and CrateOpen off, and schedules the
/// reminder for 2.5 s later.
/// </summary>
public void GetInCrate2(){
		theCalls.BlockTouchEvents();
		MakeInvisible("NellysShadow",true);
		MoveObject nellyMover = GetNellyMover();
		if(nellyMover != null){
			nellyMover.enabled = false;}
		GameObject camRB = theCalls.GameObjectFind("CameraRB");
		
		if(camRB){
			RBScript rbScript = camRB.GetComponent<RBScript>();
			if(rbScript){
				rbScript.DisableHorizontalMovementAfterMovement();
				rbScript.DisableVerticalMovementAfterMovement();}}
		
		SetSortingLayerOrder(15);
		
		Animate("Nelly","LeftDownward");
		Animate("Nelly","SecondModifiedInteract");
		
		SetFlag("StuckInCrate",true);
		SetFlag("CrateOpen",false);
		
		Invoke("RemindOfAirholes",2.5f);}



/// <summary>
/// Runs after climbing in and on reload. Hides the protagonist, shifts her speech bubble and
/// applies the Underwater reverb so her lines come from inside the crate, then clears
/// gettingInCrate.
/// </summary>
public void RemindOfAirholes(){
		QueueBlockTouchEvent();
		
		GameObject proti = theCalls.FindProtagonist();
		if(proti != null){
			ChangeOffsetOfSpeechbubble(new Vector2(1,-2),"Nelly",0);
			SetReverbFilter("Underwater");
			MoveObject moveProti = proti.GetComponent<MoveObject>();
			// Expects the protagonist to carry a MoveObject component.
			moveProti.enabled = false;
			
			GameObject camRB = theCalls.GameObjectFind("CameraRB");
			if(camRB){
				RBScript rbScript = camRB.GetComponent<RBScript>();
				if(rbScript){
					rbScript.DisableHorizontalMovementAfterMovement();
					rbScript.DisableVerticalMovementAfterMovement();}}}
		QueueAnimationForProtagonist("Invisible");
		QueueWait(2.0f);
		
		QueueDisplayStringWithNumber(3094);

		QueueDisplayStringWithNumber(3095);
		gettingInCrate = false;
		QueueUnblockTouchEvent();}


public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
		// Letter opener, from outside the crate only: opens the lid and renames the item to
		// Twisted Letter Opener, the item the escape branch checks for.
		if(activeInventory.Equals("Letter Opener") == true && GetFlag("StuckInCrate") == false){
			theGui.HideInventory();
			QueueBlockTouchEvent();		
			QueueWait(0.1f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3104);			

			MoveNellyToPosition(new Vector3(4.49f,-4.4f,21.99f),false);
			QueueAnimationForProtagonist("Upward");
			QueueDoInteractWithSoundEffect("woodCreakSound_5");
			QueueWait(0.2f);
			
			QueueAnimationWithNameForObject("Interact",gameObject);
			QueueDoSoundEffect("crate_open","Crate");
			QueueWait(0.75f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3105);
			QueueDisplayStringWithNumber(3106);
			ResetActiveItemInInventory();
			ChangeNameOfObjectInInventory("Letter Opener","Twisted Letter Opener");
			QueueSetFlag("CrateOpen",true);
			QueueUnblockTouchEvent();}
		else if(activeInventory.Equals("Twisted Letter Opener") == true && GetFlag("StuckInCrate")){	
			if(gettingInCrate == false){
				QueueBlockTouchEvent();
				NCGUI.SetPullTabsActiveState(false);
				gettingInCrate = true;
				theCalls.HideTutorial("Suffocate");
				theCalls.ResetActiveItemInInventory();
				theCalls.QueueRemoveFromInventory("Twisted Letter Opener");
				QueueDisplayStringWithNumber(3107);
				QueueMakeVisibleByName("Holes");
				
				QueueAnimationWithNameForObjectName("Interact","Holes");
				QueueWait(1.0f);
				QueueDisplayStringWithNumber(3108);
				QueueWait(3.0f);
				QueueInvokeInThisObject("LevelSwitch1");}}
		else if(activeInventory.Equals("Port Rubicund Tag")){
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(5.52f,-4.75f,21.99f));
			QueueAnimationForProtagonist("LeftUpward");
			QueueDisplayStringWithNumber(4803);
			QueueWait(1.0f);
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("ShowTutorial");}
		else if(activeInventory.Equals("Port Rubicund Tag with Tape")){
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(5.52f,-4.75f,21.99f));
			QueueAnimationForProtagonist("LeftUpward");
			// When the Dullwich tag is still on the crate, an extra reach hides it first. The
			// shared steps then show the Dullwich Tag object again, disable its hotspot and set
			// CrateAddressed.
			if(GetFlag("takenDullwichTag") == false){
			QueueHalflongInteractAnimation();
			QMakeInvisibleByName("Dullwich Tag");
			QueueWait(1.0f);}
			
			QueueHalflongInteractAnimation();
			QueueMakeOnlyVisibleByName("Dullwich Tag");
			QueueInvokeInThisObject("DisableHotspot");
			QueueDoSoundEffect("tape_use","Crate");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3110);
			ResetActiveItemInInventory();
			theCalls.QueueRemoveFromInventory("Port Rubicund Tag with Tape");
			QueueSetFlag("CrateAddressed",true);
			QueueUnblockTouchEvent();}
		else {
			QueueDisplayStringWithNumber(3111);}}



private void DisableHotspot(){
		DisableHotspotForObjectName("Dullwich Tag");}


/// <summary>
/// Clears the inventory, dims the lights and reports the achievement, then hands over to
/// LevelSwitch2 after 5 s.
/// </summary>
void LevelSwitch1(){
		QueueBlockTouchEvent();
		QueueDisplayStringWithNumber(3109);
		RemoveFromInventory("Dullwich Tag");
		ClearInventory();
		DimLights();
		Invoke("LevelSwitch2",5.0f);
		QueueReportAchievement("Crate Idea");}
		
		
		
/// <summary>
/// Turns off the protagonist's reverb, stores 2 in the cutscene setting and queues level 29 to load
/// after 0.5 s.
/// </summary>
void LevelSwitch2(){
		QueueBlockTouchEvent();
		GameObject proti = GameObject.FindGameObjectWithTag("NellyTag");
		if(proti != null){
			AudioReverbFilter arf = proti.GetComponent<AudioReverbFilter>();
			if(arf != null){
				arf.reverbPreset = AudioReverbPreset.Off;}}
		SetValueForSetting("cutscene",2);
		gettingInCrate = false;
		theCalls.QueueLevelLoad(29,0.5f);}



private void ShowTutorial(){
		TutorialManager.ShowTutorial("Combine");}
}
