/*
 * Handles the forest exit. Examining turns the protagonist left and shows lines chosen by
 * beenToStill. Interacting picks one of three branches by knowForestPath and gotSpirit: a scripted
 * walk with lines, a walk ending in loading level 32, or a single line.
 */
using UnityEngine;

public class GVillageForestScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueAnimationForProtagonist("Left");
		if (!GetFlag("beenToStill")) {
			QueueDisplayStringWithNumber (4201);
			QueueDisplayStringWithNumber (4815);
		} else {
			QueueDisplayStringWithNumber (4202);
		}
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag ("knowForestPath")) {
			// Touch is blocked after this walk is queued and unblocked at the end of this branch,
			// so the waits and lines between play without input.
			MoveNellyToPosition (new Vector3 (-24.98f, -4.87f, 21.8f), true);
			QueueBlockTouchEvent();
			
			QueueWait (1.5f);
			QueueDisplayStringWithNumber (4203);
			QueueWait (0.5f);
			
			MoveNellyToPosition (new Vector3 (-22.14f, -4.33f, 21.8f));
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber (4204);
			QueueDisplayStringWithNumber (4205);
			QueueUnblockTouchEvent();
			
		} else if (!GetFlag ("gotSpirit")) {
			
			MoveNellyToPosition (new Vector3 (-20.71f, -4.33f, 21.8f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Left");
			
			if (!GetFlag ("beenToStill")) {
				QueueDisplayStringWithNumber (4206);
				QueueWait(1.0f);
			}
			
			// Level 32 loads whether or not beenToStill was set; the extra line and one-second
			// wait are only added before it when the flag is unset.
			QueueLevelLoad (32);
		} else {
			QueueDisplayStringWithNumber (4207);
		}
		
	}
	

}
