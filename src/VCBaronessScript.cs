/*
 * Does the same for the Baroness as the Baron handler, with her own strings, flag, beam animation
 * and queue entry. Each interaction, in either branch, also writes vent flags to the debug log.
 */
using UnityEngine;

public class VCBaronessScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		if(GetFlag("standOff") && !GetFlag("winMinigame"))
		{
			QueueDisplayStringWithNumber(5038);

			if(GetFlag("BaronessDistracted"))
				QueueDisplayStringWithNumber(5040);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		if(GetFlag("minigameRunning") && GetFlag("rayGunning"))
		{
			theCalls.BlockTouchEvents();
			
			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");
			SetFlag("BaronessDistracted", true);

			QueueAnimationWithNameForObjectName("Interact", "BeamTarget");
			QueueDoSoundEffect("magnet");

			GameObject backgroundObj = theCalls.FindBackgroundObject();
			
			if(backgroundObj)
			{
				VolcanoCraterBG bg = backgroundObj.GetComponent<VolcanoCraterBG>();
				// Adding the name only when it is absent means a repeat distraction neither resets
				// distractedTime nor replays MAlt2.
				if(bg && !bg.distractedQueue.Contains("Baroness"))
				{
					bg.distractedQueue.Enqueue("Baroness");
					bg.distractedTime = Time.time;
					QueueWait(0.1f);
					QueueAnimationWithNameForObjectName("MAlt2", "Baroness");
				}
			}

			QueueUnblockTouchEvent();
		}
		else
			base.Interact(hit, posAName);

		// Logs vent0filled to vent3filled, then vent3NearlyFilled under the label 5, after
		// whichever branch above ran.
		for(int j = 0; j < 4; j++)
			Debug.Log(j + " " + GetFlag("vent"+j+"filled"));
		Debug.Log("5 " + GetFlag("vent3NearlyFilled"));
	} 
}
