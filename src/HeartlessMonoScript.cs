/*
 * Scripts the Mono object. Examining turns Nelly and queues one line. Interacting acts only when
 * the "cutscene" setting equals 7, and then queues a long sequence with blocked input that moves
 * Nelly and Sebastian onto their zap parents and ends in a white level load. The three private
 * helpers are reached only by name through QueueInvokeInThisObject, so their names must match
 * those strings. InteractSebastian queues two lines whatever the state.
 */
using UnityEngine;

public class HeartlessMonoScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection (new Vector3(1.24f, -4.14f, 21.99f));
		QueueDisplayStringWithNumber (2947);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Any other cutscene value makes Interact queue nothing at all.
		if (theAppInfos.GetSetting("cutscene")==7) {
			QueueBlockTouchEvent ();
			NellyLookingDirection (new Vector3(1.24f, -4.14f, 21.99f));
			QueueDisplayStringWithNumber (2948);
			QueueDisplayStringWithNumber (2949);
			MoveNellyToPosition(new Vector3 (3.43f, -3.32f, 21.9f));
			QueueAnimationForProtagonist("LeftDownward");
			QueueDisplayStringWithNumber (2950);
			QueueAnimationForProtagonist ("SMAlt1");
			QueueDisplayStringWithNumber (2951);
			QueueAnimationForProtagonist ("Idle");
			QueueDisplayStringWithNumber (2952);
			QueueBeamObjectToPosition ("NellyHalo", new Vector3 (6f, -2.62f, 21.99f));
			QueueAnimationWithNameForObjectName("Interact", "Mono");
			QWait (0.6f);
			QueueDoSoundEffect ("zap_stereo");
			QueueInvokeInThisObject("DoSound");
			// Nelly is moved to the halo's x and y (6, -2.62) but keeps z 21.9, while the halo was
			// beamed to z 21.99.
			QueueMoveObjectToPositionBlocking ("Nelly", new Vector3 (6f, -2.62f, 21.9f), 0.1f);
			QueueInvokeInThisObject ("ChangeNellyParent");
			QWait (2f);
			QueueDisplayStringWithNumber (2953);
			QueueAnimationWithNameForObjectName("Interact", "SebHalo");
			// The parent change is invoked before the two moves below are queued, so SebContainer
			// and SebHalo already sit under ZapParentSeb when they move.
			QueueInvokeInThisObject("ChangeSebParent");
			QueueMoveObjectToPosition("SebContainer", new Vector3(-2.07f, 1.17f, 21.9f), 6f);
			QueueMoveObjectToPosition("SebHalo", new Vector3(-2.07f, 1.17f, 21.9f), 6f);
			QWait(0.5f);
			// Touch was already blocked at the start of the sequence and is blocked again here;
			// only one unblock follows.
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(2954);
			QueueDisplayStringWithNumber(2955);
			QueueDoSoundEffect("zap_teleport_stereo");
			QWait(3.5f);
			QueueUnblockTouchEvent();
			theCalls.QueueWhiteLevelLoad(24, 2f);
		}
	}

	private void DoSound()
	{
		theCalls.ActivateSoundLoop("Mono");
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4695);
		QueueDisplayStringWithNumber(4696);
	}

	private void ChangeNellyParent()
	{
		// Each lookup may return null; reparenting happens only when all three objects are found,
		// but the SMAlt2 animation below runs either way.
		GameObject nelly = theCalls.GameObjectFind("Nelly");
		GameObject nellyHalo = theCalls.GameObjectFind("NellyHalo");
		GameObject zapParent = theCalls.GameObjectFind("ZapParentNelly");
		if (nelly != null && zapParent != null && nellyHalo != null) {
			nelly.transform.parent = zapParent.transform;
			nellyHalo.transform.parent = zapParent.transform;
			// After reparenting, the halo drops 0.2 world units: a halo at y -2.62 ends at -2.82.
			nellyHalo.transform.position -= new Vector3(0f, 0.2f, 0f);
		}
		DoAnimationForObject("SMAlt2", "Nelly");
	}

	private void ChangeSebParent()
	{
		GameObject sebHalo = theCalls.GameObjectFind("SebHalo");
		GameObject sebContainer = theCalls.GameObjectFind("SebContainer");
		GameObject zapParent = theCalls.GameObjectFind("ZapParentSeb");
		// Both objects are reparented only if all three lookups succeed; unlike ChangeNellyParent,
		// there is no offset and no animation.
		if (sebContainer != null && zapParent != null && sebHalo != null) {
			sebContainer.transform.parent = zapParent.transform;
			sebHalo.transform.parent = zapParent.transform;
		}
	}
}
