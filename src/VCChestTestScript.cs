/*
 * A shorter variant of the chest scene. The first Interact queues the opening, shows Zandt and
 * invokes MoveZandt1. MoveZandt1 walks Zandt on its own GeneralGameQueue and calls NellyContinues
 * at the end of it. NellyContinues queues the rest of the scene through the Baron and Baroness
 * entrance and ends by invoking Minigame, which sets "minigameRunning". Update offers a second
 * path into NellyContinues, based on Zandt's position.
 */
using UnityEngine;

public class VCChestTestScript : ObjectInteractive {
	
	GeneralGameQueue npcQueue;
	bool vanZandtPosition1reached = false;
	bool lookForVanZandtPosition = false;
	GameObject zandt;
	
	string toShoot = "";
	
	private Vector3 position1 = Vector3.zero;
	/// <summary>
	/// Runs every frame. Once lookForVanZandtPosition is set and Zandt is near position1, it calls
	/// NellyContinues a single time, and the two flags stop any later checks. position1 is private
	/// and keeps its starting value, the origin.
	/// </summary>
	void Update(){
		if(lookForVanZandtPosition && !vanZandtPosition1reached){
			if(zandt != null && PositionIsCloseToPoint(zandt, position1)){
				NellyContinues();
				lookForVanZandtPosition = false;
				vanZandtPosition1reached = true;
			}
		}
	}
	/// <summary>
	/// Each call adds a new GeneralGameQueue to the background object. It queues Zandt's walk to
	/// (-0.53, -0.397), two turns and the NellyContinues call on that queue; the walk is skipped
	/// when no Zandt object is found.
	/// </summary>
	public void MoveZandt1(){
		
		npcQueue = theCalls.FindBackgroundObject().AddComponent<GeneralGameQueue>();
		zandt = theCalls.GameObjectFind("Zandt");
		if(zandt){
			MoveNPCFromPositionToGoalNonBlocking(new Vector3(-0.53f,-0.397f,22.0f), zandt, npcQueue);
		}
		QueueWaitInQueue(0.5f, npcQueue);
		QueueAnimationWithNameForObjectNameInQueue("RightDownward", "Zandt", npcQueue);
		QueueWaitInQueue(0.5f, npcQueue);
		QueueAnimationWithNameForObjectNameInQueue("ModifiedIdle", "Zandt", npcQueue);
		
		
		QueueInvokeInThisObjectInQueue("NellyContinues", npcQueue);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		// "standOff" is set before any queued step runs, so only the first Interact queues the
		// scene and later calls do nothing.
		if(!GetFlag("standOff")){
			
			SetFlag("standOff", true);
		 	QueueBlockTouchEvent();
		
			
			SetFlag("chestOpen", true);
			
			MoveNellyToPosition(new Vector3(7.08f,-4.12f,22.0f));
			QueueAnimationForProtagonist("RightDownward");
			QueueDisplayStringWithNumber(4378);
			QueueHalflongCrouchAnimation();

			
			QueueMakeInvisibleByName("LidClosed");
			QueueMakeVisibleByName("LidOpen");
			
			
			QueueDisplayStringWithNumber(4379);
			
			
			QueueDisplayStringWithNumber(4380);
			
			QueueDisplayStringWithNumber(4381);
			
			QueueWait(1.0f);

			QueueDisplayStringWithNumber(4382);
			CollectToInventory("Locket");
   			
			
			QueueDisplayStringWithNumber(4383);
			//zandt takes locket

			//locketless nelly
			QueueDisplayStringWithNumber(4384);
			
			
			QueueMakeVisibleByName("Zandt");
			QueueInvokeInThisObject("MoveZandt1");

			
			// These waits and the strings 1 to 3 stay on the main queue, while Zandt's walk and
			// NellyContinues run on the queue made by MoveZandt1.
			QueueWait(1.0f);
			
			//something distracts
			QueueDisplayStringWithNumber(1);
			
			QueueDisplayStringWithNumber(2);
			
			QueueDisplayStringWithNumber(3);

		}


    }
	/// <summary>
	/// Reached from the end of Zandt's queue or from Update. It adds to the main queue, lifts the
	/// touch block queued by Interact near the end, and invokes Minigame after a two-second wait.
	/// </summary>
	public void NellyContinues(){
		QueueDisplayStringWithNumber(4385);
		
		QueueAnimationForProtagonist("LeftUpward");
		
		QueueWait(0.3f);

		QueueDisplayStringWithNumber(4386);

		QueueDisplayStringWithNumber(4387);

		QueueDisplayStringWithNumber(4388);
		
		
		QueueDisplayStringWithNumber(4389);

		QueueDisplayStringWithNumber(4390);
		
		QMakeVisibleByName("Jansen(backer)");
		QueueAnimationWithNameForObjectName("ModifiedIdle", "Jansen(backer)");
		QueueMoveObjectToPosition("Jansen(backer)", new Vector3(-4.83f, -2.72f, 22.0f), 1.1f);
		
		QueueWait(1.0f);

		QueueDisplayStringWithNumber(4391);
			

		QueueWait(1.0f);

		
	
		QueueDisplayStringWithNumber(4392);

		QueueDisplayStringWithNumber(4393);
		
		QueueDisplayStringWithNumber(4394);
		
		
		QueueAnimationWithNameForObjectName("Interact", "Jansen(backer)");
		QueueWait(0.5f);
		// The backer object moves off to x -13.0 and is then hidden.
		QueueMoveObjectToPosition("Jansen(backer)", new Vector3(-13.0f, -2.72f, 22.0f), 1.1f);
		QueueMakeInvisibleByName("Jansen(backer)");

		//Cleo says Baron & Baroness complete chaos with pullout hotspot:
		QueueDisplayStringWithNumber(4395);	
		
		//Baroness chaos voices
		QueueDisplayStringWithNumber(4396);

		
		QueueAnimationWithNameForObjectName("SMAlt1", "Baroness");
		QueueAnimationWithNameForObjectName("SMAlt1", "Baron");
		QueueMakeVisibleByName("Baron");
		QueueMakeVisibleByName("Baroness");
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("Idle", "Baroness");
		
		QueueAnimationWithNameForObjectName("Idle", "Baron");
		QueueAnimationWithNameForObjectName("Idle", "Zandt");
		
		QueueWait(2.0f);

		
		//Nelly turns around to stop them
			QueueDisplayStringWithNumber(4397);
		
			QueueDisplayStringWithNumber(4398);
		
			QueueDisplayStringWithNumber(4399);

			QueueDisplayStringWithNumber(4400);
			QueueDisplayStringWithNumber(4401);
		
			QueueAnimationWithNameForObjectName("Interact", "Baron");
			
			QueueWait(0.2f);
			QueueAnimationWithNameForObjectName("Alt1", "Baron");
			
			QueueWait(0.5f);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Baron");
	
		QueueUnblockTouchEvent();
		
		QueueWait(2.0f);
		
		QueueInvokeInThisObject("Minigame");
	}
	
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4377);
    }
	
	/// <summary>
	/// Sets "minigameRunning" when this method runs, while the animations, Nelly's move and the
	/// mover shutdown come later from the queue.
	/// </summary>
	public void Minigame(){
		QueueAnimationWithNameForObjectName("Interact", "Baroness");
		QueueAnimationWithNameForObjectName("Interact", "Baron");
		QueueAnimationWithNameForObjectName("Interact", "Zandt");
		MoveNellyToPositionFromStart(new Vector3(9.35f, -3.77f, 21.8f),
									new Vector3(5.9f,-5.33f,22.0f));
		QueueAnimationForProtagonist("LeftUpward");
		QueueAnimationForProtagonist("SMAlt2");
		
		QueueInvokeInThisObject("DeactivateNellyMover");
		SetFlag("minigameRunning", true);
	}
	
	private void DeactivateNellyMover() {
		MoveObject npcMover = GetNellyMover();
		if(npcMover!=null)
			npcMover.enabled = false;
	}
	
	
	/// <summary>
	/// Like VCChestScript.Shoot, nothing happens while toShoot is empty.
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
}
