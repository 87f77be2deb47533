/*
 * Builds the memory-hall room from the three orb flags. Each set flag shows its orb. When all
 * three are set, Start queues a scripted sequence that stores cutscene setting 8 and white-loads
 * level 29. Otherwise Nelly may be walked to a fixed spot and played a short look-around. The
 * dontMove and threeValid fields, set in Start, decide what RoomFirstLoad and RoomLoad do.
 * MonoSwitchesSides plays the battle video over a Blackness prefab, and AfterMovie then
 * white-loads level 30.
 */
using UnityEngine;

public class HallOfMemoriesBG : BackgroundClassInteractive
{

		/// <summary>
		/// Set on the first visit or when all three orbs are lit; while set, neither RoomLoad nor
		/// Start moves or turns Nelly.
		/// </summary>
		bool dontMove;
		bool threeValid;
		void Start ()
		{
				// Counts lit orbs; only a count of exactly 3 starts the sequence below, so two lit
				// orbs behave like none.
				int validOrbs = 0;


				if (GetFlag ("monoLove")) {
						MakeVisible ("Love");
						validOrbs += 1;
				}

				if (GetFlag ("monoFear")) {
						MakeVisible ("Fear");
						validOrbs += 1;
				}

				if (GetFlag ("monoShame")) {
						MakeVisible ("Shame");
						validOrbs += 1;
				}	

				// The beenHOMBefore flag is written here, so only the very first entry keeps Nelly
				// still.
				if (!GetFlag ("beenHOMBefore")) {
						SetFlag ("beenHOMBefore", true);
						dontMove = true;
				}

				if (validOrbs == 3) {
						threeValid = true;
						dontMove = true;
						QueueBlockTouchEvent ();
						QueueWait (1.5f);

						//nelly's line
						QueueDisplayStringWithNumber (4007);

						//nelly animations
						QueueAnimationForProtagonist ("Upward");
					
						QueueBlockTouchEvent (); 
						QueueWait (.2f);
						QueueDisplayStringWithNumber (4008);

						QueueDisplayStringWithNumber (4009);
						QueueAnimationForProtagonist ("LeftUpward");

						QueueWait (.2f);
						QueueDisplayStringWithNumber (4010);
						QueueDisplayStringWithNumber (4011);
						QueueDisplayStringWithNumber (4012);
						QueueAnimationForProtagonist ("RightUpward");

						QueueWait (.2f);
						QueueBlockTouchEvent (); 
						QueueDisplayStringWithNumber (4013);
						QueueDisplayStringWithNumber (4014);
						QueueWait (.5f);

						QueueAnimationForProtagonist ("Downward");
						QueueDisplayStringWithNumber (4015);

						QueueWait (1);
						QueueBlockTouchEvent (); 
						QueueDisplayStringWithNumber (4885);
					
						QueueWait (1.5f);
						// HeartlessBG.Start reads this setting and runs its cutscene 8 branch when
						// it is 8.
						theAppInfos.SetSetting ("cutscene", 8);
						theCalls.QueueWhiteLevelLoad (29, 2f);
				} else {
						if (!dontMove)
								DoAnimationForObject ("Upward", "Nelly");
				}



		}

		
		public override void RoomFirstLoad ()
		{
			
				// Skipped when all three orbs are lit, so this intro cannot overlap the sequence
				// Start queued. Touches are blocked now and unblocked only at the end of the
				// queue.
				if (!threeValid) {
						theCalls.BlockTouchEvents ();
						MoveNellyToPosition (new Vector3 (-0.37f, -4.2f, 22));
						QueueWait (.3f);
						QueueAnimationForProtagonist ("RightUpward");
						QueueWait (.3f);
						QueueAnimationForProtagonist ("LeftUpward");
						QueueWait (.3f);
						QueueAnimationForProtagonist ("Downward");
						QueueWait (.1f);
						QueueDisplayStringWithNumber (5099);
						QueueUnblockTouchEvent ();
				}
		}
		
		
		public override void RoomLoad ()
		{

				if (!dontMove) {
						MoveNellyToPosition (new Vector3 (-0.37f, -4.2f, 22));
				}
		}

		public void MonoSwitchesSides ()
		{
				ObjectInteractive.theGui.ShowVideo ("battle");

				GameObject blackness = Resources.Load<GameObject> ("Blackness");
				GameObject.Instantiate (blackness);
		}

		public override void AfterMovie ()
		{
				QueueWhiteLevelLoad (30);
		}
				
				
}
