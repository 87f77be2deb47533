using UnityEngine; 

public class FlashbackBG : BackgroundClassInteractive {
	void Start()
	{
		theCalls.BlockTouchEvents();
	}
	public override void RoomLoad(){
		QueueBlockTouchEvent();
		QueueDisplayStringWithNumber(4441);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Professor");
		QueueWait(-0.1f);
		QueueDisplayStringWithNumber(4442);
		QueueWait(0.25f);
		QueueDisplayStringWithNumber(4443);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Professor");
		QueueDisplayStringWithNumber(4444);
		QueueDisplayStringWithNumber(4445);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Professor");
		QueueDisplayStringWithNumber(4446);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Professor");
		QueueInvokeInThisObject("MoveBloodbeardLeftAndBaronRight");

	}
	void MoveBloodbeardLeftAndBaronRight()
	{
		QueueBlockTouchEvent();
		QueueAnimationWithNameForObjectName("Walk","Bloodbeard");
		QueueWait(0.3f);
		QueueChangeActiveSide("Baron","right");
		QueueAnimationWithNameForObjectName("ModifiedIdle","Baron");
		QueueWait(0.3f);
		QueueDisplayStringWithNumber(4447);
		QueueDisplayStringWithNumber(4448);
		QueueInvokeInThisObject("MoveBaronOut");
	}
	void MoveBaronOut()
	{
		QueueBlockTouchEvent();
		// This call is not queued, so the Baroness switches to ModifiedIdle as soon as this stage
		// runs, before the Baron's queued walk.
		DoAnimationForObject("ModifiedIdle","Baroness");
		QueueAnimationWithNameForObjectName("Walk","Baron");
		// The Baron's speech bubble offset is reset here and moved to (1.5, 0) at the start of
		// MoveShipOut.
		QueueOffsetSpeechBubble("Baron",new Vector2(0f,0f));
		QueueChangeActiveSide("Baron","left");
		QueueInvokeInThisObject("MoveBaronessLeftAndRingBell");
	}
	void MoveBaronessLeftAndRingBell()
	{
		QueueBlockTouchEvent();
		QueueWait(1.0f);
		QueueAnimationWithNameForObjectName("Interact","Baroness");
		QueueWait(2.1f);
		QueueDisplayStringWithNumber(4450);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Professor");
		QueueInvokeInThisObject("MoveShipOut");
	}
	void MoveShipOut()
	{
		QueueBlockTouchEvent();
		QueueOffsetSpeechBubble("Baron",new Vector2(1.5f,0f));
		QueueAnimationWithNameForObjectName("Interact","ShipsSurroundings");
		QueueWait(0.1f);
		QueueDisplayStringWithNumber(4451);
		QueueAnimationWithNameForObjectName("Interact","Bloodbeard");
		QueueWait(1f);
		QueueDisplayStringWithNumber(4452);
		QueueAnimationWithNameForObjectName("Interact","Professor");
		QueueAnimationWithNameForObjectName("ModifiedIdle","Bloodbeard");
		QueueWait(0.25f);
		QueueDisplayStringWithNumber(4453);
		QueueDisplayStringWithNumber(4454);
		QueueDisplayStringWithNumber(4455);
		QueueWait(1f);
		QueueAnimationWithNameForObjectName("ModifiedIdle","Professor");
		QueueWait(0.25f);
		QueueMoveCamera(new Vector3(2.34f,0f,2f),3f);
		QueueMoveObjectToPosition("Baron",new Vector3(4.12f,-4.64f,21.9f),0.01f);
		QueueWait(1.7f);
		QueueDoSoundEffect("baron_come_back");
		QueueWait(.8f);
		QueueAnimationWithNameForObjectName("ModifiedInteract","Baron");
		QueueAnimationWithNameForObjectName("SecondModifiedIdle","Baroness");
		QueueWait(1f);
		QueueDisplayStringWithNumber(4456);
		QueueWait(0.5f);
		QueueDisplayStringWithNumber(4457);
		QueueWait(.5f);
		QueueAnimationWithNameForObjectName("SecondModifiedInteract","Baron");
		QueueDisplayStringWithNumber(4458);
		QueueDisplayStringWithNumber(4459);
		QueueWait(.5f);
		QueueDisplayStringWithNumber(4460);
		// SetFlag runs immediately when this stage starts, so hadFlashback is already true while
		// the queued lines above are still playing and before level 33 loads.
		SetFlag("hadFlashback",true);
		QueueLevelLoad(33);
	}
}
