/*
 * Stages the ship-cabin scene for whichever story cutscene the stored "cutscene" setting names,
 * then plays it. Start reads the setting and lifts any value up to 1 to 2. It sets the deck
 * lighting, moves the walk-behind scenery, places the characters and either queues the sequence at
 * once (3, 8) or shows an overlay or video first (2, 5, 6, 7). AfterMovie reads the setting again
 * after a video and continues by value: it plays Cutscene2 or Cutscene7, or for 3 and 8 it stops
 * the music and loads another level. Most sequences are built from Queue calls on the base class
 * and end in a level load or a video.
 */
using UnityEngine;

public class HeartlessBG : BackgroundClassInteractive
{

		
		
		/// <summary>
		/// Copy of the stored "cutscene" setting, refreshed by both Start and AfterMovie; values up
		/// to 1 become 2, so 0 or a negative value plays cutscene 2.
		/// </summary>
		int cutscene;
		
		void Start ()
		{		
				// Touches are blocked for every value, and Nelly and the pull tabs are hidden. A
				// value with no branch below, such as 4, gets only this setup.
				ObjectInteractive.theCalls.BlockTouchEvents ();
				MakeInvisible ("Nelly", true);
				NCGUI.SetPullTabsActiveState (false);
				
				if (GetFlag ("posterVisible")) {
						ObjectInteractive.theCalls.MakeVisible ("Poster");
				}
				
				
				cutscene = ObjectInteractive.theAppInfos.GetSetting ("cutscene");
				
				if (cutscene <= 1) {
						cutscene = 2;
				}
				
				
				// Cutscene2 is not started here; this branch only stages the scene, with the
				// pentagram faded out and audio ducked, both of which Cutscene2 reverses.
				// AfterMovie starts Cutscene2 for this value.
				if (cutscene == 2) {
						SetDay ();
						ForegroundCutscene2 ();
					
						ObjectInteractive.theCalls.BeamCamera (new Vector3 (0, 0, 1f));
						DoAnimationForObject ("SMAlt2", "Baron");
						ObjectInteractive.theCalls.FadeOutObject ("Pentagram", 0);
						ObjectInteractive.theCalls.DuckToSilenceNow ();
						SetDay ();
						MakeVisible ("blackSprite");
						NCGUI.PurgeOverlayLimbo ();
						NCGUI.LoadAndShowOverlayFromResources ("MeanwhileOverlay", null);
			
			
				} else if (cutscene == 3) {
						// Uses the cutscene 3 walk-behind layout, which cutscenes 5 and 6 share.
						// Unlike those, it queues its sequence at once and hides blackSprite
						// inside it.
						SetDay ();
						ForegroundCutscene3 ();
						DoAnimationForObject ("Idle", "Baron");
						BeamObjectToPositionWithSize ("Baron", new Vector3 (0.34f, -3.4f, 21.9f), 1f);
						DoAnimationForObject ("SecondModifiedInteract", "Mono");
			
						QueueMoveCamera (new Vector3 (-1.83f, 0f, 2f), 0);
						Cutscene3 ();
						
				} else if (cutscene == 5) {
						SetDay ();
						ForegroundCutscene3 ();
						DoAnimationForObject ("Idle", "Baron");
						BeamObjectToPositionWithSize ("Baron", new Vector3 (0.34f, -3.4f, 21.9f), 1f);
						DoAnimationForObject ("SecondModifiedInteract", "Mono");
			
						QueueMoveCamera (new Vector3 (-1.83f, 0f, 2f), 0);
						MakeVisible ("Poster");
						MakeVisible ("blackSprite");
						NCGUI.PurgeOverlayLimbo ();
						NCGUI.LoadAndShowOverlayFromResources ("MeanwhileOverlay", null);
			
				} else if (cutscene == 6) {
						SetDay ();
						ForegroundCutscene3 ();
						DoAnimationForObject ("Idle", "Baron");
						BeamObjectToPositionWithSize ("Baron", new Vector3 (0.34f, -3.4f, 21.9f), 1f);
						DoAnimationForObject ("SecondModifiedInteract", "Mono");
			
						QueueMoveCamera (new Vector3 (-1.83f, 0f, 2f), 0);
						MakeVisible ("Poster");
						MakeVisible ("blackSprite");
						NCGUI.PurgeOverlayLimbo ();
						NCGUI.LoadAndShowOverlayFromResources ("MeanwhileOverlay", null);
			
				} else if (cutscene == 7) {
						SetFlag ("gotMap", false);
						NCGUI.DisableMap ();
						RemoveFromInventory ("Map");
						SetIsland ();
						
						ObjectInteractive.theCalls.BlockTouchEvents ();
						BeamObjectToPositionWithSize ("Baron", new Vector3 (-4.4f, 1f, 21.9f), .2f);
						MakeInvisible ("Baron", true);
						MakeInvisible ("Baroness", true);
						MakeVisible ("NellyRopeladder");
						MakeVisible ("heartless_wb_top");
			
						MakeVisible ("Sebastian");
						DoAnimationForObject ("MAlt1", "Sebastian");
						
			
						BeamObjectToPositionWithSize ("Mono", new Vector3 (1.47f, -4.01f, 21.2f), 1f);
						DoAnimationForObject ("ModifiedInteract", "Mono");
			
						QueueMoveCamera (new Vector3 (-2.88f, 0f, 2f), 0);
						MakeVisible ("Poster");
						DoResetNellysSize (.85f);
						ObjectInteractive.theCalls.DuckToSilenceNow ();
						ObjectInteractive.theGui.ShowVideo ("gloomholm");
				}
				
				// A separate if rather than an else-if, but the values are exclusive, so at most
				// one branch runs. Nelly and her halo are beamed to the same point and size so the
				// halo overlays her until FadeOutHalo.
				if (cutscene == 8) {
						SetTwilight ();			
						
						BeamObjectToPositionWithSize ("Baron", new Vector3 (-4.4f, 1f, 21.9f), .2f);
						MakeInvisible ("Baron", true);
						MakeInvisible ("Baroness", true);
						MakeVisible ("BedOccupied");
						DoAnimationForObject ("Interact", "BedOccupied");
			
						MakeVisible ("Sebastian");
						DoAnimationForObject ("MAlt1", "Sebastian");
						
						BeamObjectToPositionWithSize ("Mono", new Vector3 (1.47f, -4.01f, 21.2f), 1f);
						DoAnimationForObject ("SecondModifiedInteract", "Mono");
			
						MakeVisible ("Poster");
						MakeVisible ("Nelly");
						MakeInvisible ("heartless_wb_top", true);
						BeamAndResetNellyToPositionWithSize (new Vector3 (5.5f, -3.8f, 21.9f), .95f);
			
						BeamObjectToPositionWithSize ("NellyHalo", new Vector3 (5.5f, -3.8f, 21.9f), .95f);
						DoAnimationForObject ("LateTransform", "Nelly");
						DoAnimationForObject ("ModifiedInteract", "NellyHalo");
			
						Cutscene8 ();
				}
				
				
		}
		
		/// <summary>
		/// Hides the black sprite before the heartless video starts, with touches blocked for its
		/// length.
		/// </summary>
		public void ShowVideo2 ()
		{
				theCalls.BlockTouchEvents ();
				MakeInvisible ("blackSprite", true);
				theGui.ShowVideo ("heartless");
		}
		
		
		//************** SHIP STATES *************
		
		public void SetDay ()
		{
				// Each deck method triggers "Interact" on up to two deck Animators. An object or
				// Animator that cannot be found is skipped.
				GameObject deck = theCalls.GameObjectFind ("DeckDay");
				if (deck) {
						Animator animator = deck.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
				GameObject deck2 = theCalls.GameObjectFind ("DeckDay2");
				if (deck2) {
						Animator animator = deck2.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
		}
		
		public void SetNight ()
		{
				GameObject deck = theCalls.GameObjectFind ("DeckNight");
				if (deck) {
						Animator animator = deck.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
				GameObject deck2 = theCalls.GameObjectFind ("DeckNight2");
				if (deck2) {
						Animator animator = deck2.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
		}
 
		
		/// <summary>
		/// Also enables the IslandHotspot collider, which is the object HeartlessIslandScript
		/// handles.
		/// </summary>
		public void SetIsland ()
		{
				GameObject deck = theCalls.GameObjectFind ("DeckIsland");
				if (deck) {
						Animator animator = deck.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
				GameObject deck2 = theCalls.GameObjectFind ("DeckNight2");
				if (deck2) {
						Animator animator = deck2.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
				theCalls.EnableCollider ("IslandHotspot");
		}
		
		public void SetTwilight ()
		{
				GameObject deck = theCalls.GameObjectFind ("DeckTwilight");
				if (deck) {
						Animator animator = deck.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
				
				GameObject deck2 = theCalls.GameObjectFind ("DeckTwilight2");
				if (deck2) {
						Animator animator = deck2.GetComponent<Animator> ();
						if (animator) {
								animator.SetTrigger ("Interact");
						}
				}
		}
		
		public override void RoomLoad ()
		{
				// AfterMovie runs from here only while afterMovieActive is true.
				if (afterMovieActive)
						AfterMovie ();
				
		}
 
		bool afterMovieActive;
		/// <summary>
		/// Reads the setting again instead of using the field, so it follows the stored value. A
		/// value of 5 or 6 falls through with only the overlay purge done.
		/// </summary>
		public override void AfterMovie ()
		{
				NCGUI.PurgeOverlayLimbo ();

				
				cutscene = ObjectInteractive.theAppInfos.GetSetting ("cutscene");
				if (cutscene <= 1) {
						cutscene = 2;
				}
				
				if (cutscene == 2) {
						Cutscene2 ();
				} else if (cutscene == 7) {
						Cutscene7 ();
				} else if (cutscene == 3) {
						ObjectInteractive.theCalls.BGMusicOff ();
						ObjectInteractive.theAppInfos.SwitchToLevelChangeSoundQuickly ();
						ObjectInteractive.theCalls.BlockTouchEvents ();
						ObjectInteractive.theCalls.QueueLevelLoad (36);
				}  else if (cutscene == 8) {						
						ObjectInteractive.theCalls.BGMusicOff ();
						ObjectInteractive.theAppInfos.SwitchToLevelChangeSoundQuickly ();
						ObjectInteractive.theCalls.BlockTouchEvents ();
						ObjectInteractive.theCalls.QueueLevelLoad (30);
				}
		}
		
		
		/// <summary>
		/// The halo fade is queued via invoke, so it starts after the 0.5 wait rather than at once.
		/// The last step hands off to the battle video, and AfterMovie continues for value 8.
		/// </summary>
		public void Cutscene8 ()
		{
				
				NCGUI.SetPullTabsActiveState (false);
				QueueBlockTouchEvent ();
				QueueWait (.5f);
				QueueInvokeInThisObject ("FadeOutHalo");
				QueueWait (2f);
				QueueAnimationForProtagonist ("Interact");
				QueueWait (1);
				QueueDisplayStringWithNumber (5035);
				QueueWait (.2f);
				QueueDisplayStringWithNumber (4886);
				QueueWait (.2f);
				QueueInvokeInThisObject ("MonoSwitchesSides");
				
		}

		public void FadeOutHalo ()
		{
				DoAnimationForObject ("SecondModifiedInteract", "NellyHalo");
		}
		
		/// <summary>
		/// Undoes the silence and hides the black sprite set in Start's branch 2. The dialogue
		/// alternates strings with Baron animations, and a blocking move walks Baron while the
		/// camera pans over 4. The pentagram then fades in, and level 2 loads.
		/// </summary>
		public void Cutscene2 ()
		{
				theCalls.UndoDuckToSilence ();
				NCGUI.SetPullTabsActiveState (false);
				QueueMakeInvisibleByName ("blackSprite");
				QWait (.5f);
				QueueDisplayStringWithNumber (4073);
				QueueDisplayStringWithNumber (4074);
				
				QueueAnimationWithNameForObjectName ("SMAlt1", "Baron");
				QWait (.1f);
				
				QueueDisplayStringWithNumber (4075);
				QueueDisplayStringWithNumber (4076);
				QWait (.5f);
				
				QueueAnimationWithNameForObjectName ("MAlt1", "Baron");
				QWait (.2f);
			
				QueueDisplayStringWithNumber (4077);
				QueueAnimationWithNameForObjectName ("Alt3", "Baron");
				QWait (.8f);
			
				QueueDisplayStringWithNumber (4078);
				QueueAnimationWithNameForObjectName ("Walk", "Baron");
				QWait (.1f);
				QueueAnimationWithNameForObjectName ("Interact", "Mono");
				QueueMoveCamera (new Vector3 (-1.54f, -.28f, 2f), 4);
				QueueMoveObjectToPositionBlocking ("Baron", new Vector3 (.1f, -3.4f, 21.9f), .9f);
				QWait (.1f);
				QueueAnimationWithNameForObjectName ("Idle", "Baron");
				
				QWait (.1f);
				QueueAnimationWithNameForObjectName ("ModifiedTalk", "Baron");
				QWait (.2f);
			
				QueueDisplayStringWithNumber (4079);
				QueueAnimationWithNameForObjectName ("Alt3", "Baron");
				QWait (.1f);
			
				QueueDisplayStringWithNumber (4080);
				QueueDisplayStringWithNumber (4081);
				QueueDisplayStringWithNumber (4082);
				QueueAnimationWithNameForObjectName ("SecondModifiedIdle", "Baron");
				QWait (.1f);
			
				QueueDisplayStringWithNumber (4083);
				QueueAnimationWithNameForObjectName ("ModifiedInteract", "Mono");
				QWait (1f);
			
				QueueDisplayStringWithNumber (4085);
				QueueAnimationWithNameForObjectName ("SecondModifiedInteract", "Mono");
				QWait (1f);
				QueueInvokeInThisObject ("PentagramAppear");
				QWait (2f);
				// Although called directly, the level load is queued, so it runs only after the
				// steps queued above.
				ObjectInteractive.theCalls.QueueLevelLoad (2, .5f);
		}
		
		
		void PentagramAppear ()
		{
				ObjectInteractive.theCalls.FadeInObject ("Pentagram", 3);
		}
		
		
		/// <summary>
		/// Started directly from Start's branch 3. The Ptarmigan close-up overlay pops after string
		/// 4092, and the sequence ends on the fleet video, handled by AfterMovie for value 3.
		/// </summary>
		public void Cutscene3 ()
		{
				NCGUI.SetPullTabsActiveState (false);
				QueueBlockTouchEvent ();
				QueueMakeInvisibleByName ("blackSprite");
			
				//baron reveals Ptarm is HT investor
				QueueDisplayStringWithNumber (4086);
				QueueDisplayStringWithNumber (4087);
				QueueDisplayStringWithNumber (4088);
				QueueDisplayStringWithNumber (4089);
				QueueDisplayStringWithNumber (4090);
				QueueDisplayStringWithNumber (4091);
				QueueDisplayStringWithNumber (4092);
				QueueInvokeInThisObject ("PopPtarmigan");
			
				//baron's first capture line
				QWait (1.5f);
				QueueDisplayStringWithNumber (4093);
				QueueAnimationWithNameForObjectName ("ModifiedTalk", "Baron");
			
				QWait (.1f);
				QueueDisplayStringWithNumber (4094);
				QueueDisplayStringWithNumber (4095);
				QueueAnimationWithNameForObjectName ("Alt3", "Baron");
				QWait (.1f);
				QueueDisplayStringWithNumber (4096);
				QueueDisplayStringWithNumber (4097);
				QueueInvokeInThisObject ("ShowFleetVideo");
		}
		
		/// <summary>
		/// Ducks audio and blocks touches before the video; the Blackness prefab is instantiated as
		/// a fresh copy on each call.
		/// </summary>
		void ShowFleetVideo ()
		{
				ObjectInteractive.theCalls.DuckToSilenceNow ();
				ObjectInteractive.theCalls.BlockTouchEvents ();
				GameObject blackness = Resources.Load<GameObject> ("Blackness");
				GameObject.Instantiate (blackness);
				ObjectInteractive.theGui.ShowVideo ("fleet");
		}
		
		
		void PopPtarmigan ()
		{
				NCGUI.LoadAndShowOverlayFromResources ("Closeup Ptarmigan", null);
		}
		
		public void Cutscene5 ()
		{
				QueueBlockTouchEvent ();
				NCGUI.SetPullTabsActiveState (false);
				QueueMakeInvisibleByName ("blackSprite");
				QWait (1.5f);
			
				//baron's first capture line
				QueueDisplayStringWithNumber (4098);
				QueueDisplayStringWithNumber (4099);
				QueueDisplayStringWithNumber (4100);
				QueueDisplayStringWithNumber (4101);
				QueueDisplayStringWithNumber (4102);
				QueueAnimationWithNameForObjectName ("ModifiedTalk", "Baron");
			
				QWait (.1f);
				QueueDisplayStringWithNumber (4103);
				QueueAnimationWithNameForObjectName ("Alt3", "Baron");
				QWait (.1f);
				QueueBlockTouchEvent ();
				QueueDisplayStringWithNumber (4104);
				QueueDisplayStringWithNumber (4105);
				QueueDisplayStringWithNumber (4106);
				QueueDisplayStringWithNumber (4107);
				QueueDisplayStringWithNumber (4108);
			
				// The flag is read and cleared when Cutscene5 is called, not when the queue
				// reaches this point. If it is set, Cutscene6 is invoked at the end of the queue
				// and brings its own level load, level 11. Otherwise level 7 loads.
				if (ObjectInteractive.theCalls.GetFlag ("justBecamePrivateer")) {
						QueueInvokeInThisObject ("Cutscene6");
						ObjectInteractive.theCalls.SetFlag ("justBecamePrivateer", false);
				} else {
						ObjectInteractive.theCalls.QueueLevelLoad (7, .5f);
				}
		}
		
		/// <summary>
		/// Repeats the touch block and black-sprite hide from Cutscene5 so it can run on its own as
		/// well as after it.
		/// </summary>
		public void Cutscene6 ()
		{
				//baron's acceptance line 
				QueueBlockTouchEvent ();
				NCGUI.SetPullTabsActiveState (false);
				QueueMakeInvisibleByName ("blackSprite");
				QWait (1.5f);
				QueueDisplayStringWithNumber (4109);
				QueueDisplayStringWithNumber (4110);
				QueueDisplayStringWithNumber (4111);
				QueueDisplayStringWithNumber (4112);
				QueueDisplayStringWithNumber (4113);
				QueueDisplayStringWithNumber (4114);
				QueueDisplayStringWithNumber (4115);
				QueueDisplayStringWithNumber (4116);
				QueueDisplayStringWithNumber (4117);
				QueueBlockTouchEvent ();
				//baron's capture
				QueueDisplayStringWithNumber (4118);
				QueueDisplayStringWithNumber (4119);
				QueueDisplayStringWithNumber (4120);
				QueueDisplayStringWithNumber (4121);
				QueueDisplayStringWithNumber (4122);
				QueueDisplayStringWithNumber (4123);
				QueueDisplayStringWithNumber (4124);
				QueueDisplayStringWithNumber (4125);
				QWait (.7f);
				QueueDisplayStringWithNumber (4126);
		
				ObjectInteractive.theCalls.QueueLevelLoad (11, .5f);
		}
		
		/// <summary>
		/// Unlike the other sequences here, this one ends by showing the pull tabs again and
		/// unblocking touches, so the player regains control in this room. The achievement is
		/// reported after the final string.
		/// </summary>
		public void Cutscene7 ()
		{
				theCalls.UndoDuckToSilence ();
				SetFlag ("gotMap", false);
				NCGUI.DisableMap ();
				MakeVisible ("BedOccupied");
				DoAnimationForObject ("Interact", "BedOccupied");
				NCGUI.SetPullTabsActiveState (false);
				QueueWait (2f);
				QueueMoveCamera (new Vector3 (2.92f, 0f, 2f), 4);
				QueueWait (2.5f);
				QueueAnimationWithNameForObjectName ("SMAlt1", "Sebastian");
				QueueWait (1.5f);
				QueueAnimationWithNameForObjectName ("Interact", "NellyRopeladder");
				QueueWait (2.2f);
				QueueAnimationForProtagonist ("LeftDownward");
				QueueAnimationWithNameForObjectName ("RightDownward", "Sebastian");
				QueueMakeInvisibleByName ("heartless_wb_top");
				
				QueueDisplayStringWithNumber (4127);
				
				QueueDisplayStringWithNumber (4131);
				QueueDisplayStringWithNumber (4882);
				QueueDisplayStringWithNumber (4883);
				QueueDisplayStringWithNumber (4884);
				QueueAnimationForProtagonist ("Upward");
				QueueDisplayStringWithNumber (4128);
				QueueDisplayStringWithNumber (4129);
				QueueAnimationForProtagonist ("LeftDownward");
				QueueDisplayStringWithNumber (4130);
				QueueWait (.1f);
				QueueReportAchievement ("Take Flight");
				QueueInvokeInThisObject ("ShowDrawers");
				QueueUnblockTouchEvent ();
		}
		
		public void ShowDrawers ()
		{
				NCGUI.SetPullTabsActiveState (true);
		}
		
		
		/// <summary>
		/// Each layout beams the same five walk-behind objects. The four edge pieces use scale
		/// .4652129 and the centre piece .7383115; only the positions differ between layouts.
		/// </summary>
		void ForeGroundReset ()
		{
				BeamObjectToPositionWithSize ("WalkbehindFrontRight", new Vector3 (5.9f, -.1f, 10.2f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindFrontCenter", new Vector3 (1.74f, 2.48f, 14.46f), .7383115f);
				BeamObjectToPositionWithSize ("WalkbehindFrontLeft", new Vector3 (-5.63f, .86f, 9.3f), .4652129f);
		
				BeamObjectToPositionWithSize ("WalkbehindLowerRight", new Vector3 (4.56f, -2.88f, 10.99f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindLowerLeft", new Vector3 (-6.29f, -3.34f, 10.99f), .4652129f);
		}
		
		private void ForegroundCutscene3 ()
		{
				BeamObjectToPositionWithSize ("WalkbehindFrontRight", new Vector3 (2f, .1f, 10.2f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindFrontCenter", new Vector3 (0f, 2.483875f, 14.46f), .7383115f);
				BeamObjectToPositionWithSize ("WalkbehindFrontLeft", new Vector3 (-5.2f, .1f, 9.3f), .4652129f);
		
				BeamObjectToPositionWithSize ("WalkbehindLowerRight", new Vector3 (3.6f, -3.2f, 10.99f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindLowerLeft", new Vector3 (-5.6f, -3.2f, 10.99f), .4652129f);
		}
		
		private void ForegroundCutscene2 ()
		{
				BeamObjectToPositionWithSize ("WalkbehindFrontRight", new Vector3 (4.0f, .4f, 10.2f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindFrontCenter", new Vector3 (1.74f, 2.48f, 14.46f), .7383115f);
				BeamObjectToPositionWithSize ("WalkbehindFrontLeft", new Vector3 (-4.5f, .1f, 9.3f), .4652129f);
		
				BeamObjectToPositionWithSize ("WalkbehindLowerRight", new Vector3 (4.56f, -3.38f, 10.99f), .4652129f);
				BeamObjectToPositionWithSize ("WalkbehindLowerLeft", new Vector3 (-5f, -3.84f, 10.99f), .4652129f);
		}
		
	 
		/// <summary>
		/// Same video handoff as ShowFleetVideo but with the battle video; AfterMovie for value 8
		/// then loads level 30.
		/// </summary>
		public void MonoSwitchesSides ()
		{
				ObjectInteractive.theCalls.DuckToSilenceNow ();
				ObjectInteractive.theCalls.BlockTouchEvents ();
				ObjectInteractive.theGui.ShowVideo ("battle");
				
				
				GameObject blackness = Resources.Load<GameObject> ("Blackness");
				GameObject.Instantiate (blackness);
		}
}
