/*
 * Handles the helm puzzle, solved by using Sebastian here once readOmen is set. Interact reads the
 * item the monument script stored in the activeMonumentItem setting and forwards it to
 * InteractInventory. So choosing an item on the monument and then touching the helm acts like
 * using that item here. The success branch queues a cutscene that moves Sebastian's sorting layer
 * in front of Nelly and back, sets gotHelm, and collects Helm.
 */
using UnityEngine;

public class GVillageHelmScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		QueueDisplayStringWithNumber (4264);
		QueueDisplayStringWithNumber (4265);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// An empty setting means no item is pending, for example after the monument's Interact
		// cleared it. In that case only the two plain lines play.
		if (!GetSettingsString ("activeMonumentItem").Equals (string.Empty)) {
			InteractInventory(hit, posAName, GetSettingsString ("activeMonumentItem"));
		} else {
			QueueDisplayStringWithNumber (4266);
			QueueDisplayStringWithNumber (4267);
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		// Only Sebastian has a handler here; any other item falls through to the base class reply.
		if (activeInventory.Equals ("Sebastian")) {
			if (!GetFlag ("readOmen")) {
				QueueDisplayStringWithNumber (4268);
				QueueDisplayStringWithNumber (4269);
				
			} else {
				QueueBlockTouchEvent ();
				// Clears the selected item so Sebastian is no longer active during the cutscene.
				ResetActiveItemInInventory ();
				QueueAnimationWithNameForObjectName ("RightDownward", "Sebastian");
				QueueDisplayStringWithNumber (4270);
				QueueDisplayStringWithNumber (4271);
				QueueDisplayStringWithNumber (4272);
				QueueDisplayStringWithNumber (4273);
				QueueDisplayStringWithNumber (4274);
				QueueDisplayStringWithNumber (4275);
				QueueMoveCameraToNelly (2.0f);
				QueueWait (0.5f);
				MoveNellyToPosition (new Vector3(-3.440898f, -6.045746f, 21.8f));
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("Downward", "Nelly");
				QueueWait (0.1f);
				QueueAnimationWithNameForObjectName("SMAlt1", "Sebastian");
				QueueWait (0.5f);
				QueueAnimationWithNameForObjectName("Idle", "Sebastian");
				QueueBlockTouchEvent ();
				QueueWait (1.0f);
				// SortSebFront and SortSebBack run from the queue, so the layer swap brackets the
				// helmet-drop animations rather than happening when this method runs.
				QueueInvokeInThisObject("SortSebFront");
				QueueBlockTouchEvent ();
				QueueWait (3.0f);
				QueueAnimationWithNameForObjectName ("Interact", "Dropper");
				QueueWait (0.3f);
				QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Nelly");
				QueueDoSoundEffect("helmet_fall", "Sebastian");
				QueueWait (0.2f);
				QueueAnimationWithNameForObjectName("Interact", "Nelly");
				QueueWait (1.0f);
				QueueBlockTouchEvent();
				
				// gotHelm is set before Helm enters the inventory. The monument's Examine reads it
				// to stop offering the look-up camera.
				QueueSetFlag ("gotHelm", true);
				QueueWait (1.0f);
				QueueInvokeInThisObject("SortSebBack");
				QueueDisplayStringWithNumber (4908);
				
				
				
				QueueWait (0.5f);
				QueueDisplayStringWithNumber (4276);
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Anders");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("ModifiedAppear", "Anders");
				QueueDisplayStringWithNumber (4277);
				QueueBlockTouchEvent ();
				QueueWait (3.5f);
				QueueDisplayStringWithNumber (4278);
				QueueDisplayStringWithNumber (4279);
				
				QueueAnimationWithNameForObjectName ("ModifiedIdle", "Anders");
				QueueWait (1.0f);
				QueueBlockTouchEvent();
				QueueDisplayStringWithNumber (4280);
				QueueDisplayStringWithNumber (4281);
				QueueWait (1.5f);
				QueueDisplayStringWithNumber (4282);
				QueueAnimationForProtagonist ("ModifiedAppear");
				CollectToInventory ("Helm");
				QueueWait (0.5f);
				QueueUnblockTouchEvent ();
				
				
				
			}
		} else {
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}

	/// <summary>
	/// Reached by name through QueueInvokeInThisObject, which is why it can stay private.
	/// </summary>
	private void SortSebFront(){

			theCalls.SetSortingLayerNameByName("InFrontOfNelly", "Sebastian");
	}

	private void SortSebBack(){

		theCalls.SetSortingLayerNameByName("BehindNelly", "Sebastian");
	}
	


}
