/*
 * Handles the mop bucket, whose first use brings out Bloodbeard. One queued sequence walks the
 * protagonist over, plays bubbling and splash sounds, ducks dialogue audio, reveals him and ends
 * with the ClickBloodbeard tutorial. The small public methods let the queue call these steps by
 * name through QueueInvokeInThisObject. Later uses give fixed lines, and the first examine also
 * shows a tutorial note once.
 */
using UnityEngine;
using System;

public class MailroomBucketScript : ObjectInteractive {
	
public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName){
		if(GetFlag("StuckInCrate")){
			QueueDisplayStringWithNumber(3112);}
		else{
		if(GetFlag("mopNoteSeen") == false){
			QueueSetTutorialNote(theCalls.GetStringFromFile(7003,false).Value);
			SetFlag("mopNoteSeen",true);}
		NellyLookingDirection(new Vector3(9.22f,-2.3f,21.99f));
		QueueDisplayStringWithNumber(3133);}}
		



/// <summary>
/// Plays the appearance clip loaded from Resources on Bloodbeard's AudioSource, and does nothing if
/// Bloodbeard or the clip is missing.
/// </summary>
private void PlaySound(){
		GameObject bloodBeard = theCalls.GameObjectFind("Bloodbeard");
		if(bloodBeard != null){
			AudioSource audioBB = bloodBeard.GetComponent<AudioSource>();
			AudioClip appearance = (AudioClip)Resources.Load("AudioEffects/bloodbeardAppearance");
			if(appearance != null){
				audioBB.PlayOneShot(appearance);}}}



public void ActivateBubbles(){
		theCalls.ActivateSoundLoop("Bucket");}



public void DeactivateBubbles(){
		theCalls.DeactivateSoundLoop("Bucket");}
		
		
		
public void Duck(){
		theCalls.DoDuckingForDialogues();}



public void UnDuck(){
		theCalls.UndoDuckingForDialogues();}
		
		
		
public void BBFun(){
		GameObject bb = theCalls.GameObjectFind("BloodbeardContainer");
		if(bb){
			FunAnimator fa = bb.GetComponent<FunAnimator>();
			if(fa){
				fa.RepeatRepeatMove();}}}



 public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		// BackgroundMailroom resets interactedWithBucket when the scene is left before talking to
		// Bloodbeard, so this whole sequence can replay.
		if(GetFlag("interactedWithBucket") == false){
			theCalls.HideTutorial("ClickMop");
			MoveNellyToPosition(new Vector3(8.11f,-4.61f,21.99f),true);
			QueueBlockTouchEvent();
			QueueSetFlag("interactedWithBucket",true);
			QueueAnimationForProtagonist("RightUpward");
			QueueInteractAnimation();			
			QueueAnimationWithNameForObject("Interact",this.gameObject);
			QueueInvokeInThisObject("ActivateBubbles");
			QueueDoStepBackwardsToPositionWithSize(new Vector3(7.33f,-5.42f,21.99f),1,0.5f);
			QueueInvokeInThisObject("Duck");
			QueueInvokeInThisObject("PlaySound");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3129);
			// The pause before Bloodbeard appears depends on the audio language: 0.5 s for DE and
			// 2.5 s for any other.
			string useLanguage = PersistentScript.GetStaticAudioLanguage();
			if(useLanguage.Equals("DE") == true){
				QueueWait(0.5f);}
			else{
				QueueWait(2.5f);}
			QueueMakeVisibleByName("Bloodbeard");
			QueueInvokeInThisObject("DeactivateBubbles");
			QueueAnimationWithNameForObject("ModifiedInteract",this.gameObject);
			QueueAnimationWithNameForObjectName("Appear","Bloodbeard");
			QueueWait(0.2f);
			QueueDoSoundEffect("bloodbeard_splash");
			QueueInvokeInThisObject("UnDuck");
			QueueDoStepBackwardsToPositionWithSize(new Vector3(5.9f,-5.6f,21.99f),1,0.5f);
			QueueInvokeInThisObject("BBFun");
			QueueWait(0.5f);
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3130);
			QueueWait(1f);
			QueueMakeInvisibleByName("Sorted Mail");
			QueueInvokeInThisObject("ShowBloodbeardTut");
			QueueUnblockTouchEvent();}
		else {
			if(GetFlag("StuckInCrate")){
				QueueDisplayStringWithNumber(3131);}
			else{
				QueueDisplayStringWithNumber(3132);}}}
		

void ShowBloodbeardTut(){
	TutorialManager.ShowTutorial("ClickBloodbeard");}
}
