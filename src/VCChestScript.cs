/*
 * Plays the volcano chest scene and starts the minigame that follows it. Interact plays the scene
 * only on its first call. It ends by queuing MoveZandtBridge, which walks Zandt on a separate
 * GeneralGameQueue and then invokes BaronAppears from that queue. BaronAppears queues the next
 * scene and ends in Minigame. Minigame sets the "minigameRunning" flag, which the light, crew and
 * stalactite scripts check before they react. This class sets "standOff", "chestOpen" and
 * "minigameRunning", and only reads "rayGunning".
 */
using UnityEngine;

public class VCChestScript : ObjectInteractive {
	string toShoot = "";
	GeneralGameQueue npcQueue;
	bool vanZandtPosition1reached = false;
	bool lookForVanZandtPosition = false;
	GameObject zandt;
	
	/// <summary>
	/// Each call adds a new GeneralGameQueue component to the background object, so Zandt's walk,
	/// turns and the BaronAppears call run on that queue and not the main one. If no "Zandt" object
	/// is found, the walk is skipped, but the waits, animations and BaronAppears are still queued.
	/// </summary>
	public void MoveZandtBridge(){
		QueueBlockTouchEvent();
		
		npcQueue = theCalls.FindBackgroundObject().AddComponent<GeneralGameQueue>();
		zandt = theCalls.GameObjectFind("Zandt");
		if(zandt){
			MoveNPCFromPositionToGoalNonBlocking(new Vector3(-0.53f,-0.397f,22.0f), zandt, npcQueue);
		}
		QueueWaitInQueue(0.5f, npcQueue);
		QueueAnimationWithNameForObjectNameInQueue("RightDownward", "Zandt", npcQueue);
		QueueWaitInQueue(0.5f, npcQueue);
		QueueAnimationWithNameForObjectNameInQueue("ModifiedIdle", "Zandt", npcQueue);
		
		
		QueueInvokeInThisObjectInQueue("BaronAppears", npcQueue);
	}
	
	/// <summary>
	/// Unlike Interact, there is no flag guard here, so string 4377 is queued even while the
	/// minigame runs.
	/// </summary>
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4377);
    }
	/// <summary>
	/// Does nothing while toShoot holds its starting empty value. Otherwise it shows and animates
	/// the object named "Rio" plus that text, for example "Rio2" for "2".
	/// </summary>
	void Shoot(){
		if(!toShoot.Equals("")){
			ShootSpecificRiochet(toShoot);
		}
	}
	void ShootSpecificRiochet(string no){
		MakeVisible("Rio"+no);
		Animate("Rio"+no, "Interact", false);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// While the minigame runs with the ray on, clicks on the chest are ignored.
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")){
			return;
		}
		// "standOff" is set at once, before any queued step runs, so only the first Interact plays
		// the scene and every later call does nothing.
		if(!GetFlag("standOff")){
			
			// Clears Nelly's path and animations and hides the pull tabs before the scene;
			// Minigame shows the tabs again.
			theCalls.ClearPathAndAnimations();
		   	
			NCGUI.SetPullTabsActiveState(false);
			
			SetFlag("standOff", true);
		 	QueueBlockTouchEvent();
		
			
			SetFlag("chestOpen", true);
			
			MoveNellyToPosition(new Vector3(7.2f,-4.6f,22.0f));
			QueueAnimationForProtagonist("RightDownward");
			QueueDisplayStringWithNumber(4378);
				
			QWait(0.6f);
			QueueAnimationForProtagonist("SecondModifiedInteract");
			QWait(0.1f);

			QueueAnimationForProtagonist("Interact");
			QWait(0.75f);
			QueueMakeInvisibleByName("LidClosed");
			QueueMakeVisibleByName("LidOpen");
			//fake opening sound
			QueueDoSoundEffect("door_open_shuttle"); //fake
			QueueWait(0.2f);
			
			QueueDisplayStringWithNumber(4379);
			//Nelly reads locket text
			QueueAnimationForProtagonist("SMAlt3");
			
			QWait(0.8f);
				
			QueueAnimationForProtagonist("Downward");
			QWait(0.3f);
			//														locket mountain moment
			QueueDisplayStringWithNumber(4380);
			
			QueueDisplayStringWithNumber(4381);

			//something distracts
			QueueWait(0.2f);
			QueueAnimationForProtagonist("RightDownward");
			
			QWait(0.1f);
			QueueAnimationForProtagonist("SecondModifiedInteract");
			QWait(0.75f);
			QueueDisplayStringWithNumber(4382);
			QueueWait(0.2f);
			CollectToInventory("Locket");
			

			QueueDisplayStringWithNumber(4383);
			

			//zandt takes locket

			QueueAnimationForProtagonist("SMAlt3");
			
			
			QWait(0.8f);

			QueueInvokeInThisObject("Tense");	
			
			QueueMakeVisibleByName("Zandt");
			QBeamObject("Zandt", new Vector3(-8.8f,-2.89f,22.0f));
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(4384);
			//locketless nelly
			QMoveCamera(new Vector3(0.42f, 0.0f, 2.0f));
			// This lookup is made when Interact runs, not when the queue reaches it. If no Zandt
			// object is found, the walk to (-4.73, -2.89) is skipped, but the next Zandt animation
			// is still queued.
			GameObject zandt = theCalls.GameObjectFind("Zandt");
			if(zandt){
				MoveNPCFromPositionToGoal(new Vector3(-4.73f,-2.89f,22.0f), zandt);
			}
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("RightDownward", "Zandt");
			QueueWait(0.4f);

			QueueDisplayStringWithNumber(4385);

			QueueDisplayStringWithNumber(4386);

			QueueAnimationForProtagonist("LeftUpward");
			
			QueueWait(0.3f);

			QueueDisplayStringWithNumber(4387);

			QueueDisplayStringWithNumber(4388);
			
			QueueDisplayStringWithNumber(4389);

			QueueDisplayStringWithNumber(4390);
			//backer appears from caldera with birdo, stops in shuttle opening
			QMakeVisibleByName("Jansen(backer)");
			// The backer object is shown, beamed to x -9.55 and moved toward x -7.0. The
			// one-second wait comes before it is set to Idle.
			QBeamObject("Jansen(backer)", new Vector3(-9.55f,-2.98f,22.0f));
			QueueAnimationWithNameForObjectName("ModifiedIdle", "Jansen(backer)");
			QueueMoveObjectToPosition("Jansen(backer)", new Vector3(-7.0f, -2.98f, 22.0f), 1.0f);
			
			QueueWait(1.0f);
			QueueAnimationWithNameForObjectName("Idle", "Jansen(backer)");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("LeftDownward", "Zandt");
			
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(4391);
		    //Backer says what about locket so Cleo sends locket to them
			QueueDisplayStringWithNumber(4392);

			QueueDisplayStringWithNumber(4393);

			QueueDisplayStringWithNumber(4394);
			
			
			QWait(0.1f);
			QueueAnimationWithNameForObjectName("Interact", "Jansen(backer)");
			QWait(1.5f);
			QMakeInvisibleByName("Jansen(backer)");
        	QWait(0.2f);
			
			QueueAnimationWithNameForObjectName("RightUpward", "Zandt");
			QWait(0.2f);
			// Hands the rest of the sequence to MoveZandtBridge, whose own queue later invokes
			// BaronAppears.
			QueueInvokeInThisObject("MoveZandtBridge");

			QWait(0.5f);
			//Cleo says Tense locked and loaded prepare to jump
			QueueDisplayStringWithNumber(4395);
			

		}


    }

	public void Tense(){
		// The music changes only when the background class lookup returns an object.
		VolcanoCraterBG vbg = (VolcanoCraterBG)theCalls.FindBackgroundClassInteractive();
		if(vbg){
				vbg.ChangeMusicTo("Tense", false);
		}
	}
	/// <summary>
	/// Queued by BaronAppears just before Baron and Baroness are made visible.
	/// </summary>
	public void EnableHotspots(){
		EnableHotspotForObjectName("Baron");
		EnableHotspotForObjectName("Baroness");
	}
	
	public void BaronAppears(){
		// Touch stays blocked for this whole scene; the block is lifted just before Minigame is
		// invoked.
		QueueBlockTouchEvent();
     	//Cleo says Baron & Baroness complete chaos with pullout hotspot:
		QueueDisplayStringWithNumber(4396);	
		QueueInvokeInThisObject("EnableHotspots");
		QueueMakeVisibleByName("Baron");
		QueueMakeVisibleByName("Baroness");
		QueueAnimationWithNameForObjectName("SMAlt1", "Baroness");
		QueueDoSoundEffect("rope_drop_baroness");
		QWait(1.5f);
		QueueAnimationWithNameForObjectName("SMAlt1", "Baron");
		QueueDoSoundEffect("rope_drop_baron");
		QWait(0.1f);
		QueueAnimationWithNameForObjectName("Idle", "Zandt");
		
			
		QueueWait(3.0f);

		
		
		//Baroness chaos voices
		QueueDisplayStringWithNumberNoWait(4398);

		
		QueueWait(0.6f);
		//Nelly turns around to stop them
		MoveNellyToPosition(new Vector3(8.3f,-3.23f,22.0f));
		QueueAnimationForProtagonist("Idle");
		
		QWait(0.1f);
		QueueAnimationForProtagonist("LeftDownward");
		QWait(0.1f);
		QueueAnimationForProtagonist("Alt1");
		
		QWait(2.0f);
		QueueDisplayStringWithNumber(4399);
	
		
		QueueDisplayStringWithNumber(4400);
	
		QueueDisplayStringWithNumber(4401);
		
		
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("ModifiedAppear", "Baron");
		QueueWait(0.2f);
		QueueAnimationWithNameForObjectName("Alt1", "Baron");
		
			
		QueueWait(0.5f);

		QueueWait(2.0f);

		QueueUnblockTouchEvent();
		
		QueueInvokeInThisObject("Minigame");

    }
	
	/// <summary>
	/// Beams Nelly straight to the spot BaronAppears walks her to, at size 0.63, and queues
	/// Minigame without the scene before it.
	/// </summary>
	public void GoMinigame(){
		BeamNellyToPositionWithSize(new Vector3(8.3f,-3.23f,22.0f), 0.63f);
		QueueInvokeInThisObject("Minigame");
	}
	
	/// <summary>
	/// Shows the pull tabs again and sets "minigameRunning" at once. The Baroness, Zandt and
	/// "PeekABoo" steps run later from the queue.
	/// </summary>
	public void Minigame(){
		NCGUI.SetPullTabsActiveState(true);
		SetFlag("minigameRunning", true);
		
		QueueAnimationWithNameForObjectName("ModifiedAppear", "Baroness");
		QueueAnimationWithNameForObjectName("ModifiedAppear", "Zandt");

		QueueMakeVisibleByName("PeekABoo");
		
		QueueInvokeInThisObject("DeactivateNellyMover");
	}
	/// <summary>
	/// Disables the MoveObject returned for Nelly; a null result is skipped.
	/// </summary>
	private void DeactivateNellyMover() {
		MoveObject npcMover = GetNellyMover();
		if(npcMover!=null)
			npcMover.enabled = false;
	}
}
