/*
 * Sets up the mailroom scene on load and runs its opening sequence. Start restores the scene from
 * saved flags: lights off, envelope shown, crate lid animated and address tag shown. It then
 * either puts the protagonist back in the crate when StuckInCrate is set or hands off to
 * AfterMovie. Queue* calls run later in order, while Invoke calls fire on their own timers apart
 * from that queue.
 */
using UnityEngine;
using System;

public class BackgroundMailroom : BackgroundClassInteractive {
	
private void Start(){
		// Resets the bucket interaction if the scene was left before talking to Bloodbeard, so the
		// bucket sequence that brings him out can run again.
		if(GetFlag("interactedWithBucket") && !GetFlag("talkedToBloodbeard")){
		SetFlag("interactedWithBucket",false);}
		PlayerPrefs.SetInt("ContinueGamePossible",1);
		// Every light tagged LightTag starts at zero intensity and is raised later by
		// UnDimTheLights.
		GameObject[] answer = GameObject.FindGameObjectsWithTag("LightTag");
		foreach(GameObject lightObject in answer){
			LightScript ls = lightObject.GetComponent<LightScript>();
			if(ls != null){
				ls.SetLightIntensity(0,true);
				ls.Unsuspend();}}
		// theCalls is looked up through the persistent object only when unset, and stays null if
		// that object is absent.
		if(theCalls == null){
			if(persist == null){
				persist = GameObject.FindGameObjectWithTag("PersistentTag");}
			if(persist){
				theCalls = persist.GetComponent<FunctionCalls>();}}
		if(GetFlag("envelopeVisible")){
			GameObject envelope = GameObject.Find("Envelope");
			if(envelope != null){
				MoveObject movego = envelope.GetComponent<MoveObject>();
				if(movego != null){
					movego.MakeVisible();}}}
		if(GetFlag("CrateOpen")){
			GameObject crate = GameObject.Find("Crate");
			if(crate != null){
				QueueAnimationWithNameForObject("Interact",crate);}}
		if(GetFlag("CrateAddressed")){
			MakeOnlyVisible("Dullwich Tag");}
		// While stuck in the crate, the crate view is restored instead of the normal entrance. The
		// twisted opener is given back only if it is not already held.
		if(GetFlag("StuckInCrate")){
			NCGUI.SetPullTabsActiveState(true);
			Invoke("UnDimTheLights",0.5f);
			Invoke("EnableAudioAndStartShake",0.5f);
			if(ObjectIsInInventory("Twisted Letter Opener")){}
			else {
				CollectToInventory("Twisted Letter Opener");}
			DisableHotspotForObjectName("Dullwich Tag");
			GotoBox();}
		else {AfterMovie();}}



/// <summary>
/// Places the protagonist at the crate with the same position and size MailroomBoxLidScript uses
/// for climbing in, then replays the crate's air-holes reminder. Relies on theCalls having been set
/// by Start.
/// </summary>
public void GotoBox(){
		BeamAndResetNellyToPositionWithSize(new Vector3(2.84f,-4.0f,21.99f),0.85f);
		QueueMoveCamera(new Vector3(2.21f,-0.65f,2.0f),2.0f);
		GameObject theCrate = theCalls.GameObjectFind("Crate");
		if(theCrate != null){
			MailroomBoxLidScript mbls = theCrate.GetComponent<MailroomBoxLidScript>();
			if(mbls){
				mbls.RemindOfAirholes();}}}



/// <summary>
/// Opening for a first visit: mouseovers are turned off, audio is unmuted after 0.1 s and the
/// dialogue is queued after 0.2 s.
/// </summary>
public void DoMailroomStart(){
		theGui.DeactivateMouseovers();
		Invoke("DoStartDialogue",0.2f);
		Invoke("EnableAudioAndStartShake",0.1f);}




public override void AfterMovie(){
		// startSceneSeen is set only by UnDimTheLights, so a visit that ends before the dialogue
		// reaches that step replays the opening.
		if(!(GetFlag("startSceneSeen"))){
			DoMailroomStart();}
		else{
			NCGUI.SetPullTabsActiveState(true);
			MoveCamera();
			BeamAndResetNellyToPositionWithSize(new Vector3 (-9.8f,-5.2f,21.99f),0.9688f);
			QueueAnimationForProtagonist("Downward");
			Invoke("UnDimTheLights",0.5f);
		    Invoke("EnableAudioAndStartShake",0.5f);}}



	private void MoveCamera(){
		QueueMoveCamera(new Vector3(-5.6f,-0.6f,2f),1.5f);}



/// <summary>
/// Unmutes the AudioSource on the background object, and expects that object to have one whenever
/// it is found.
/// </summary>
void EnableAudioAndStartShake(){
		GameObject bg = FindBackgroundObject();
		if(bg != null){
			AudioSource theSourse = bg.GetComponent<AudioSource>();
			theSourse.mute=false;}}



/// <summary>
/// Queues the opening with touch blocked throughout, brings the lights up partway through, and runs
/// ShowAdvice only after touch is unblocked.
/// </summary>
void DoStartDialogue(){
		NCGUI.SetPullTabsActiveState(false);
		QueueBlockTouchEvent();
		
		QueueDisplayStringWithNumber(3077);
		QueueDisplayStringWithNumber(3078);
		QueueInvokeInThisObject("UnDimTheLights");
		QueueDisplayStringWithNumber(3079);
		QueueDisplayStringWithNumber(3080);
		
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.5f);
		QueueDisplayStringWithNumber(3081);
		QueueDisplayStringWithNumber(3082);
		QueueWait(0.5f);
		
		QueueDisplayStringWithNumber(3083);
		QueueDisplayStringWithNumber(3084);
		QueueWait(0.5f);
		QueueAnimationForProtagonist("Sigh");
		QueueDisplayStringWithNumber(3085);
		QueueWait(0.9f);
		
		MoveNellyToPosition(new Vector3(7.33f,-5.42f,21.99f));
	    QueueAnimationForProtagonist("RightUpward");
		QueueWait(1.9f);
		
		QueueUnblockTouchEvent();
		QueueInvokeInThisObject("ShowAdvice");}



/// <summary>
/// Restores normal input and shows the ClickMop tutorial, which MailroomBucketScript hides on its
/// first use.
/// </summary>
private void ShowAdvice(){
		theGui.ChangeToRegularCursor();
		theGui.ActivateMouseovers();
		TutorialManager.ShowTutorial("ClickMop");
		NCGUI.SetPullTabsActiveState(true);}



void StartShake(){
		FunAnimator animator = Camera.main.GetComponent<FunAnimator>();
		if(animator != null){
			animator.RepeatRepeatMove();}}


/// <summary>
/// Fades each tagged light over 2 s to a level chosen by the first of Left, Right, BG or Char found
/// in its name. A light that matches none of these keeps its level but is still unsuspended.
/// </summary>
void UnDimTheLights(){
		float lightLeft = 1.05f;
		float lightRight = 1.05f;
		float lightBG = 1.0f;
		GameObject[] answer = GameObject.FindGameObjectsWithTag("LightTag");
		foreach(GameObject lightObject in answer){
			LightScript ls = lightObject.GetComponent<LightScript>();
			if(ls != null){
				if(lightObject.name.Contains("Left")){
					ls.SetLightIntensity(lightLeft,2.0f);}
				else if(lightObject.name.Contains("Right")){
					ls.SetLightIntensity(lightLeft,2.0f);}
				else if(lightObject.name.Contains("BG")){
					ls.SetLightIntensity(lightBG,2.0f);}
				else if(lightObject.name.Contains("Char")){
					ls.SetLightIntensity(lightRight,2.0f);}
				ls.Unsuspend();}}
		SetFlag("startSceneSeen",true);}
private void MoveCameraOut(){
		QueueMoveCamera(new Vector3(-3.1f,-0.05f,0f),3.0f);}



/// <summary>
/// Makes the Port Rubicund Tag the active inventory item.
/// </summary>
public void ActivateTag(){
		SetActiveInventory("Port Rubicund Tag");}
}
