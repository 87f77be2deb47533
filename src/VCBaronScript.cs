/*
 * Runs the Baron's part of the stand-off minigame. Examining him shows one line, plus a second
 * once he is distracted. Using the ray gun on him while the minigame runs plays Nelly's and the
 * locket's animations and flags him as distracted. It also adds him once to the crater
 * background's distracted queue.
 */
using UnityEngine;

public class VCBaronScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		if(GetFlag("standOff") && !GetFlag("winMinigame"))
		{
			QueueDisplayStringWithNumber(5037);

			if(GetFlag("BaronDistracted"))
				QueueDisplayStringWithNumber(5039);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		if(GetFlag("minigameRunning") && GetFlag("rayGunning"))
		{
			theCalls.BlockTouchEvents();
			
			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");
			SetFlag("BaronDistracted", true);

			QueueAnimationWithNameForObjectName("SecondModifiedInteract", "BeamTarget");
			QueueDoSoundEffect("magnet");

			GameObject backgroundObj = theCalls.FindBackgroundObject();
			
			if(backgroundObj)
			{
				VolcanoCraterBG bg = backgroundObj.GetComponent<VolcanoCraterBG>();
				// The Contains check keeps the Baron from being queued twice, so distractedTime
				// and his MAlt2 animation only happen on the first distraction.
				if(bg && !bg.distractedQueue.Contains("Baron"))
				{
					bg.distractedQueue.Enqueue("Baron");
					bg.distractedTime = Time.time;
					QueueWait(0.1f);
					QueueAnimationWithNameForObjectName("MAlt2", "Baron");
				}
			}

			// Queued after the other steps, so the touch block set at the start holds until they
			// have run.
			QueueUnblockTouchEvent();
		}
		else
			base.Interact(hit, posAName);
	}
}
