/*
 * Controls Sebastian through two objects: this one, which holds the BoxCollider, and the animation
 * object found by the name Sebastian. When the public Beam or ContainerMove flags are set,
 * LateUpdate moves this object to where the animation stood and recentres its BoxCollider over the
 * animation. Examine and Interact pick lines and dialogues from story flags and the loaded level.
 * SebastianHelpDialogue queues a flag-driven hint list between a touch block and an unblock, and
 * Update plays random wing-flap sounds while flapNow is set. The cached transforms are filled in
 * Start and looked up again by LateUpdate while any is missing.
 */
using UnityEngine;

public class TheSebastianScript : ObjectInteractive
{
	public bool startAnimated = false;
	public Vector3 colliderStart;
	/// <summary>
	/// Seconds left until the next flap sound in Update; it is reset to timerNew after each sound.
	/// </summary>
	private float timerForFlap = 1.0f;
	private float timerNew = 1.0f;
	/// <summary>
	/// Requests a beam: LateUpdate waits for the animation object to move, then places this object
	/// at the animation's earlier position and clears this flag.
	/// </summary>
	public bool Beam = false;
	/// <summary>
	/// Requests recentring of the BoxCollider on the animation object; LateUpdate clears it after
	/// one pass, and a completed beam sets it again.
	/// </summary>
	public bool ContainerMove = false;
	/// <summary>
	/// Becomes true once the animation has moved away from the captured sebPos, and the move is
	/// applied in that same frame.
	/// </summary>
	private bool beamNow = false;
	/// <summary>
	/// While true, Update plays a flap sound about every timerNew seconds.
	/// </summary>
	public bool flapNow = false;

	/// <summary>
	/// Animation position and scale captured when a beam starts; Vector3.zero in sebPos marks that
	/// nothing has been captured yet.
	/// </summary>
	private Vector3 sebPos;
	private Vector3 sebSize;
	private GameObject theAnimation;
	private Transform sebAnimationTrans;
	private GameObject thisGameObject;
	private Transform thisGameObjectTransform;


	public TheSebastianScript ()
	{
	}

	/// <summary>
	/// Unity calls this each frame after Update; the new keyword hides the base class member of the
	/// same name.
	/// </summary>
	public new void LateUpdate ()
	{
		// Nothing runs unless a beam or a recentring is pending.
		if (Beam || ContainerMove) {
			// If any cached reference is missing, this frame only looks them up again, and the
			// pending work waits for the next frame.
			if (!theAnimation || !sebAnimationTrans || !thisGameObject || !thisGameObjectTransform) {
				theAnimation = theCalls.GameObjectFind ("Sebastian");
				if (theAnimation) {
					sebAnimationTrans = theAnimation.GetComponent<Transform> ();
				}
				thisGameObject = this.gameObject;
				if (thisGameObject) {
					thisGameObjectTransform = thisGameObject.GetComponent<Transform> ();
				}
			} else {
				if (Beam) {
					// On the first Beam frame, record where the animation stands and its scale.
					if (sebPos == Vector3.zero) {
						sebPos = sebAnimationTrans.position;
						sebSize = sebAnimationTrans.localScale;
					}
					// The animation object has left the recorded spot, so the beam counts as
					// started.
					if (!beamNow && sebAnimationTrans.position != sebPos) {
						beamNow = true;
					}
					if (beamNow) {
						// On level 17, a captured x between 5 and 10, or between -12 and -8, is
						// replaced by a fixed point; other positions are used as captured.
						// Example: x = 7.0 becomes (7.801, -0.284612, 21.9).
						if (PersistentScript.GetLoadedLevel () == 17) {
							if (sebPos.x < 10f && sebPos.x > 5f) {
								sebPos = new Vector3 (7.801f, -0.284612f, 21.9f);
							} else if (sebPos.x < -8f && sebPos.x > -12f) {
								sebPos = new Vector3 (-9.64f, -7.64f, 21.9f);
							}
						}
						// This object takes the animation's position and scale from before it
						// moved. The captures are then cleared and ContainerMove is set, so the
						// collider is recentred in this same frame.
						thisGameObjectTransform.position = sebPos;
						thisGameObjectTransform.localScale = sebSize;
						Beam = false;
						beamNow = false;
						sebPos = Vector3.zero;
						sebSize = Vector3.zero;
						ContainerMove = true;
					}
				}
				if (ContainerMove) {
					// Right after a beam in this frame sebSize is zero, so that path uses the
					// fixed +1.0 lift below. The scaled lift applies only when ContainerMove is
					// set while a capture is still held.
					if (sebSize != Vector3.zero) {
						// On level 17 with a captured x between -12 and -8, the collider centre is
						// a fixed local point instead of following the animation.
						if (sebPos.x < -8f && sebPos.x > -12f && PersistentScript.GetLoadedLevel () == 17) {
							thisGameObject.GetComponent<BoxCollider> ().center = 
								new Vector3 (0f,
								1.4f, 
								0f);
						} else {
							// Offset from this object to the animation, divided by this object's
							// scale to give local units, plus a lift of 1.4 times the captured
							// height.
							thisGameObject.GetComponent<BoxCollider> ().center = 
								new Vector3 ((sebAnimationTrans.position.x - thisGameObjectTransform.position.x) / thisGameObjectTransform.localScale.x, 
								(sebAnimationTrans.position.y - thisGameObjectTransform.position.y) / thisGameObjectTransform.localScale.y + sebSize.y * 1.4f, 
								0f
								);
						}
					} else {
						// Example: with the animation at (2, 0), this object at (1, -1) and scale
						// 0.5, the centre is ((2-1)/0.5, (0+1)/0.5 + 1, 0) = (2, 3, 0).
						thisGameObject.GetComponent<BoxCollider> ().center = 
							new Vector3 ((sebAnimationTrans.position.x - thisGameObjectTransform.position.x) / thisGameObjectTransform.localScale.x, 
								(sebAnimationTrans.position.y - thisGameObjectTransform.position.y) / thisGameObjectTransform.localScale.y + 1.0f, 
								0.0f
							);
					}
					// Recentring runs once per request.
					ContainerMove = false;
				}
			}
		}
	}

	/// <summary>
	/// Resolves the animation object and this object's transform at startup; LateUpdate repeats the
	/// lookup if any is still missing.
	/// </summary>
	public new void Start ()
	{
		// Clears the capture so the first Beam frame in LateUpdate records a fresh position.
		sebPos = Vector3.zero;
		if (theCalls != null) {
			theAnimation = theCalls.GameObjectFind ("Sebastian");
		}
		if (theAnimation == null) {
			theAnimation = theCalls.GameObjectFind ("Sebastian");
		}
		if (theAnimation != null) {
			sebAnimationTrans = theAnimation.GetComponent<Transform> ();
		}
		thisGameObject = this.gameObject;
		if (thisGameObject) {
			thisGameObjectTransform = thisGameObject.GetComponent<Transform> ();
		}

	}

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// When ObjectAboveGround is within 0.1 of zero, Nelly faces Sebastian's position directly;
		// otherwise she faces the point that far below him.
		if (Mathf.Abs (ObjectAboveGround) < 0.1f) {
			NellyLookingDirection (CoordinatesForSebastian ());
		} else {
			NellyLookingDirection (CoordinatesForSebastian () - new Vector3 (0.0f, ObjectAboveGround, 0.0f));
		}
		// sebFollowing chooses between a random pick of lines and a fixed pair.
		if (GetFlag ("sebFollowing")) {
			// Integer Random.Range excludes the upper bound, so this picks 1 or 2: either the
			// single line or the two-line pair.
			int randNumber = UnityEngine.Random.Range (1, 3);
			if (randNumber == 3)
				randNumber = 2;
			if (randNumber == 1) {
				QueueDisplayStringWithNumber (4741);
			} else {
				QueueDisplayStringWithNumber (2724);
				QueueDisplayStringWithNumber (2725);
			}
		} else {
			QueueDisplayStringWithNumber (2726);
			QueueDisplayStringWithNumber (2727);
		}
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		int level = PersistentScript.GetLoadedLevel ();

		// On levels 7 and 9, talking to Sebastian first dismisses the SebastianTalk tutorial.
		if (level == 7 || level == 9) {
			theCalls.HideTutorial ("SebastianTalk");
		}
		if (GetFlag ("sebFollowing")) {
			// On level 23 with changSleeping set, the dialogue starts without turning Nelly and
			// without the extra argument used in the other calls.
			if (level == 23 && GetFlag ("changSleeping")) {
				QueueDoDialogue ("dSebastian_root");
			} else {
				// Nelly turns toward Sebastian, with the same height adjustment as in Examine,
				// before dSebastian_root starts.
				if (Mathf.Abs (ObjectAboveGround) < 0.1f) {
					NellyLookingDirection (CoordinatesForSebastian ());
				} else {
					NellyLookingDirection (CoordinatesForSebastian () - new Vector3 (0.0f, ObjectAboveGround, 0.0f));
				}
				QueueDoDialogue ("dSebastian_root", 1);
			}
		} else if (!GetFlag ("sebFree") && level == 6) {
			// Current movement is stopped and touches are blocked at once, and the queued block
			// keeps them blocked while the queued steps play, up to the unblock before the
			// dialogue.
			theCalls.ClearPathAndAnimations ();
			theCalls.BlockTouchEvents ();
			QueueBlockTouchEvent ();
			QueueAnimationForProtagonist ("Downward");
			QueueDisplayStringWithNumber (2728);
			MoveNellyToPosition (new Vector3 (-7.5f, -4f, 21.9f));
			QueueAnimationForProtagonist ("Upward");
			QueueHalflongInteractAnimation ();
			QueueAnimationWithNameForObjectName ("ModifiedIdle", "Sebastian");
			QWait (1f);
			QueueAnimationWithNameForObjectName ("RightDownward", "Sebastian");
			QueueSetFlag ("sebFree", true);
			MoveNellyToPosition (new Vector3 (-5.77f, -4.13f, 21.9f));
			QueueAnimationForProtagonist ("LeftUpwards");
			QueueDisplayStringWithNumber (2729);
			QueueDisplayStringWithNumber (2730);
			QueueUnblockTouchEvent ();
			QueueDoDialogue ("dSebastian_start");
		} else if (level == 6) {
			MoveNellyToPosition (new Vector3 (-5.77f, -4.13f, 21.9f), true);
			QueueAnimationForProtagonist ("LeftUpward");
			QueueDoDialogue ("dSebastian_start");
		} else {
			// In the treehouse on level 17, Nelly takes a fixed facing instead of turning toward
			// Sebastian's position.
			if (level == 17 && GetFlag ("InTreehouse")) {
				QueueAnimationForProtagonist ("RightDownward");
			} else if (Mathf.Abs (ObjectAboveGround) < 0.1f) {
				NellyLookingDirection (CoordinatesForSebastian ());
			} else {
				NellyLookingDirection (CoordinatesForSebastian () - new Vector3 (0.0f, ObjectAboveGround, 0.0f));
			}
			QueueDoDialogue ("dSebastian_root", 1);
		}
	}

	/// <summary>
	/// Returns the position of the object found by the name Sebastian, or Vector3.zero when none is
	/// found.
	/// </summary>
	private Vector3 CoordinatesForSebastian ()
	{
		GameObject theSebastian = theCalls.GameObjectFind ("Sebastian");
		if (theSebastian) {
			return theSebastian.transform.position;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Using Sebastian on himself only clears the selected inventory item.
	/// </summary>
	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		ResetActiveItemInInventory ();
	}

	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Using the Sebastian item here is handled the same way; any other item goes to the base
		// handling.
		if (activeInventory.Equals ("Sebastian")) {
			ResetActiveItemInInventory ();
		} else {
			base.InteractInventory (hit, posAName, activeInventory);
		}
	}

	/// <summary>
	/// Queues hints chosen from story flags. Below level 30 it walks chains of stages in which the
	/// earliest unmet stage wins; from level 30 on it reports the Gloomholm tasks. All lines sit
	/// between a queued touch block and unblock.
	/// </summary>
	public void SebastianHelpDialogue ()
	{
		QueueBlockTouchEvent ();
		int level = PersistentScript.GetLoadedLevel ();
		// Example: with metRackham and toldAboutLever set but fixedShuttle unset, only 487 is
		// queued; once metZandt is set, every section below follows.
		if (level < 30) {
			if (!GetFlag ("metRackham")) {
				QueueDisplayStringWithNumber (485);
			} else if (GetFlag ("metRackham") && !GetFlag ("toldAboutLever")) {
				QueueDisplayStringWithNumber (486);
			} else if (GetFlag ("toldAboutLever") && !GetFlag ("fixedShuttle")) {
				QueueDisplayStringWithNumber (487);
			} else if (GetFlag ("fixedShuttle") && !GetFlag ("metZandt")) {
				QueueDisplayStringWithNumber (488);
			} else if (GetFlag ("metZandt")) {
				//Дополнительная игра с          //Groat
				if (!GetFlag ("seenGroat")) {		    
					QueueDisplayStringWithNumber (489);
				} else if (!GetFlag ("gameZandt") || !GetFlag ("wantsInBook") || !GetFlag ("wantsFolkSong")) {
					QueueDisplayStringWithNumber (490);
				} else if (!GetFlag ("gotPapersMarque")) {
					if (GetFlag ("gameZandt") && !GetFlag ("gameZandtWon")) {
						QueueDisplayStringWithNumber (491);
					} else if (GetFlag ("gameZandtWon") && !GetFlag ("groatTactics")) {
						QueueDisplayStringWithNumber (492);
						QueueDisplayStringWithNumber (493);
					} else if (GetFlag ("gameZandtWon") && GetFlag ("groatTactics")) {
						QueueDisplayStringWithNumber (494);
					}
					// Fixed line between the game result and the periwig chain, which adds at most
					// one line.
					QueueDisplayStringWithNumber (495);
					if (!GetFlag ("investigatePeriwig")) {
						QueueDisplayStringWithNumber (496);
						QueueDisplayStringWithNumber (497);
						QueueDisplayStringWithNumber (498);
					} else if (GetFlag ("investigatePeriwig") && !GetFlag ("lookingForWords")) {
						QueueDisplayStringWithNumber (499);
					} else if (GetFlag ("lookingForWords") && !GetFlag ("knowsWords")) {
						QueueDisplayStringWithNumber (500);
					} else if (GetFlag ("knowsWords") && !GetFlag ("knowsCopse")) {
						QueueDisplayStringWithNumber (501);
					} else if (GetFlag ("knowsCopse") && ObjectIsInInventory ("Book") && !GetFlag ("bookWritten")) {
						QueueDisplayStringWithNumber (502);
					} else if (GetFlag ("bookWritten") && !GetFlag ("groatDeeds")) {
						QueueDisplayStringWithNumber (503);
					} else if (GetFlag ("groatDeeds")) {
						QueueDisplayStringWithNumber (504);
					}
					QueueDisplayStringWithNumber (505);
					if (!GetFlag ("lookingForMuse")) {
						QueueDisplayStringWithNumber (506);
					} else if (GetFlag ("lookingForMuse") && !GetFlag ("wantPlaySpry")) {
						QueueDisplayStringWithNumber (507);
					} else if (GetFlag ("wantPlaySpry") && GetFlag ("wantsMagazine") && !GetFlag ("nancyGroupie")) {
						if (!GetFlag ("nancyHeardMusic")) {
							QueueDisplayStringWithNumber (508);
						}
						if (!GetFlag ("nancySeenMag")) {
							QueueDisplayStringWithNumber (509);						
						}
					} else {
						// 510 needs sprySingingFolk or nancyGroupie while groatLoved is unset, and
						// 511 needs groatLoved, so at most one of them is queued.
						if (GetFlag ("sprySingingFolk") || GetFlag ("nancyGroupie")) {
							if (!GetFlag ("groatLoved")) {
								QueueDisplayStringWithNumber (510);
							}
						}
						if (GetFlag ("groatLoved")) {
							QueueDisplayStringWithNumber (511);
						}
					}
				} else {
					QueueDisplayStringWithNumber (512);
					QueueDisplayStringWithNumber (513);
				}
				////HOLE IN THE GROUND
				QueueDisplayStringWithNumber (514);
				if (!GetFlag ("santOpen")) {
					QueueDisplayStringWithNumber (515);
					QueueDisplayStringWithNumber (516);
				} else if (!GetFlag ("learResearch")) {
					QueueDisplayStringWithNumber (517);
				} else if (!GetFlag ("learKnowsDest") && !ObjectIsInInventory ("Frame")) {
					QueueDisplayStringWithNumber (518);
				} else if (!GetFlag ("learKnowsDest") && ObjectIsInInventory ("Frame")) {
					QueueDisplayStringWithNumber (519);
					QueueDisplayStringWithNumber (520);
				} else if ((GetFlag ("learKnowsDest") && !GetFlag ("learInvestigateGroat")) || (!GetFlag ("learKnowsDest") && GetFlag ("learInvestigateGroat"))) {
					QueueDisplayStringWithNumber (521);
				} else if (GetFlag ("learInvestigateGroat") && !GetFlag ("learKnowsCruise") && !GetFlag ("learInvestigateLowman")) {
					QueueDisplayStringWithNumber (522);
				} else if (GetFlag ("learInvestigateLowman") && !GetFlag ("knowsLowman")) {
					QueueDisplayStringWithNumber (523);
				} else if (GetFlag ("knowsLowman") && GetFlag ("lowmanDrunk") && GetFlag ("lowmanSeen")) {
					QueueDisplayStringWithNumber (524);
				} else {
					// Fallback when no earlier stage matched: one of 525 to 529, chosen by the
					// lowman, promise, Flickerby and ship flags. The last two cases cover
					// learCrazy either way, so this branch always adds a line.
					if (!GetFlag ("lowmanDrunk") && (!GetFlag ("learKnowsPromise") || !GetFlag ("learFlickerby"))) {
						QueueDisplayStringWithNumber (525);
					} else if (GetFlag ("learFlickerby") && !GetFlag ("learKnowsShip")) {
						QueueDisplayStringWithNumber (526);
						QueueDisplayStringWithNumber (527);
					} else if (GetFlag ("learCrazy")) {
						QueueDisplayStringWithNumber (528);
					} else if (!GetFlag ("learCrazy")) {
						QueueDisplayStringWithNumber (529);
					}
				}
				//Spry Window
				QueueDisplayStringWithNumber (530);
				// While propsWork is unset, 531 or 532 is added by the whisky flags, or nothing if
				// neither wantWhisky nor gotWhisky is set.
				if (!GetFlag ("propsWork")) {
					if (GetFlag ("wantWhisky") && !GetFlag ("gotWhisky")) {
						QueueDisplayStringWithNumber (531);
					} else if (GetFlag ("gotWhisky")) {
						QueueDisplayStringWithNumber (532);
					}
				} else {
					QueueDisplayStringWithNumber (533);
				}
				//Rackham Crash Site
				QueueDisplayStringWithNumber (534);
				// While the sword or the gong is missing, each item reports its own progress, and
				// an item already held reports 540 or 547; with both held, the line depends on
				// what has been given for the detector.
				if (!GetFlag ("gotSword") || !GetFlag ("gotGong")) {
					if (!GetFlag ("gotSword")) {
						QueueDisplayStringWithNumber (535);
						if (!GetFlag ("talkSword")) {
							QueueDisplayStringWithNumber (536);
						} else {
							QueueDisplayStringWithNumber (537);
							if (!GetFlag ("pubCellarOpen")) {
								QueueDisplayStringWithNumber (538);
							} else if (GetFlag ("pubCellarOpen") && !GetFlag ("labelSolved")) {
								QueueDisplayStringWithNumber (539);
							}
						} 
					} else {
						QueueDisplayStringWithNumber (540);
					}
					if (!GetFlag ("gotGong")) {
						if (!GetFlag ("seenGong")) {
							QueueDisplayStringWithNumber (541);
						} else {
							QueueDisplayStringWithNumber (542);
							if (GetFlag ("knowsCandleName") && GetFlag ("knowsNethersSmuggler") && !GetFlag ("rescueCandles")) {
								QueueDisplayStringWithNumber (543);
							} else if (GetFlag ("knowsCandleName") && GetFlag ("knowsNethersSmuggler") && GetFlag ("rescueCandles") && !GetFlag ("gotCandles")) {
								QueueDisplayStringWithNumber (544);
							} else if (GetFlag ("gotCandles") && !ObjectIsInInventory ("Candle")) {
								QueueDisplayStringWithNumber (545);
							} else if (GetFlag ("gotCandles") && ObjectIsInInventory ("Candle")) {
								QueueDisplayStringWithNumber (546);
							}
						}
					} else {
						QueueDisplayStringWithNumber (547);
					}
				} else if (!GetFlag ("gotDetector")) {
					// 548 when neither item is given, 549 when only the sword is given and 550
					// when only the gong is given; with both given and gotDetector unset, nothing
					// is added.
					if (!GetFlag ("givenSword") && !GetFlag ("givenGong")) {
						QueueDisplayStringWithNumber (548);
					} else if (!GetFlag ("givenGong")) {
						QueueDisplayStringWithNumber (549);	
					} else if (!GetFlag ("givenSword")) {
						QueueDisplayStringWithNumber (550);
					}
				} else if (GetFlag ("gotDetector")) {
					QueueDisplayStringWithNumber (551);
				}
				//Pub Cellar
				QueueDisplayStringWithNumber (552);
			}

		} else { //Gloomholm
			// First Gloomholm hint: only the arrival lines are queued until beenGloomholmBeach is
			// set.
			if (!GetFlag ("beenGloomholmBeach")) {
				QueueDisplayStringWithNumber (4744);//Arrival
				QueueDisplayStringWithNumber (4745);
			} else { //Beach, not been elsewhere
				if (!GetFlag ("gotHelm") || !GetFlag ("gotSpirit") || !GetFlag ("gotWill")) {
					QueueDisplayStringWithNumber (4746);//intro what she's doing
				}
				if (!GetFlag ("beenGloomholmVillage")) {
					QueueDisplayStringWithNumber (4747);
				}

				// Flags read once and reused across the sections below.
				bool eric = GetFlag ("spokenToEric");
				bool anders = GetFlag ("spokenToAnders");
				bool helga = GetFlag ("spokenToHelga");
				bool lunch = GetFlag ("lunchUnpacked");

				bool hasSpirit = GetFlag ("gotSpirit");
				int tellAllRacksLunchOnce = 0;

				if (GetFlag ("beenGloomholmVillage")) { 
					if (!eric || !GetFlag ("spokenToRodstaff") || !anders || !GetFlag ("spokenToBandO") || !GetFlag ("spokenToHook") || !helga) {
						QueueDisplayStringWithNumber (4748);//talking to right people
					}
				}
				
				// Both branches queue 4749, and the three follow-up lines need knowMead and
				// knowsStill; the next branch applies only on level 32 while the spirit is not yet
				// held.
				if (eric && !GetFlag ("beenInClearing")) {
					if (!GetFlag ("knowMead") || !GetFlag ("knowsStill")) {
						QueueDisplayStringWithNumber (4749);
					} else {
						QueueDisplayStringWithNumber (4749);
						QueueDisplayStringWithNumber (4750);
						QueueDisplayStringWithNumber (4751);
						QueueDisplayStringWithNumber (4752);
					}
				} else if (level == 32 && !hasSpirit) {
					QueueDisplayStringWithNumber (4753);
					if (!lunch && tellAllRacksLunchOnce == 0) {
						QueueDisplayStringWithNumber (4754);
						QueueDisplayStringWithNumber (4755);
						tellAllRacksLunchOnce++;
					}
				} else if (hasSpirit) {
					QueueDisplayStringWithNumber (4756);
					QueueDisplayStringWithNumber (4757);		
				}

				bool hasHelmet = GetFlag ("gotHelm");

				// Once spokenToAnders is set and before gotHelm, each of these flags adds its
				// lines independently; with the helmet held, only 4767 and 4768 are queued.
				if (anders && !hasHelmet) {
					if (GetFlag ("knowsSoul")) {
						QueueDisplayStringWithNumber (4758);
					}
					if (GetFlag ("awareOmen")) {
						QueueDisplayStringWithNumber (4759);
						QueueDisplayStringWithNumber (4760);
					}
					if (!GetFlag ("andersSeenEating")) {
						QueueDisplayStringWithNumber (4761);
					} else {
						QueueDisplayStringWithNumber (4762);
					}
					if (helga && !GetFlag ("gotPastry") && GetFlag ("heardHelgaChallenge")) {
						QueueDisplayStringWithNumber (4763);
						QueueDisplayStringWithNumber (4764);
						QueueDisplayStringWithNumber (4765);
					}
					if (GetFlag ("readOmen")) {
						QueueDisplayStringWithNumber (4766);
					}
				} else if (hasHelmet) {
					QueueDisplayStringWithNumber (4767);
					QueueDisplayStringWithNumber (4768);
				}

				bool hasGull = GetFlag ("gotWill");

				// Gull section, keyed on gotWill: nothing is added until seenTheGulls is set.
				if (!hasGull) {
					if (GetFlag ("seenTheGulls")) {
						QueueDisplayStringWithNumber (4769);
						if (!GetFlag ("talkedRodstaffGull")) {
							QueueDisplayStringWithNumber (4770);
						} else if (!GetFlag ("reciteScroll") && !GetFlag ("rodstaffWonOver")) {
							QueueDisplayStringWithNumber (4771);
							QueueDisplayStringWithNumber (4772);
							QueueDisplayStringWithNumber (4773);
							if (!lunch && tellAllRacksLunchOnce == 0) {
								QueueDisplayStringWithNumber (4754);
								QueueDisplayStringWithNumber (4755);
								tellAllRacksLunchOnce++;
							}
						}
						// cluefood takes priority; otherwise 4775 is queued until both GullASolved
						// and GullBSolved are set, and 4776 after that.
						if (GetFlag ("cluefood")) {
							QueueDisplayStringWithNumber (4774);
						} else if (!GetFlag ("GullASolved") || !GetFlag ("GullBSolved")) {
							QueueDisplayStringWithNumber (4775);
						} else {
							QueueDisplayStringWithNumber (4776);
						}
					}
				} else {
					QueueDisplayStringWithNumber (4777);
					QueueDisplayStringWithNumber (4778);
				}

				// With all three flags set, the closing lines follow the per-item sections.
				if (hasSpirit && hasGull && hasHelmet) {
					QueueDisplayStringWithNumber (4779);
					QueueDisplayStringWithNumber (4780);
					QueueDisplayStringWithNumber (4781);
				}
			}


		}
		// Matches the block queued at the start, so every path ends with touches unblocked.
		QueueUnblockTouchEvent ();
	}

	public void Update ()
	{
		// Counts down by frame time while flapNow is set; when the timer runs out, a random flap
		// sound plays and the timer restarts at timerNew, so with timerNew at 1.0 a sound plays
		// about once a second.
		if (flapNow) {
			if (timerForFlap > 0) {
				timerForFlap -= Time.deltaTime;
			} else {
				// Integer Random.Range excludes 4, so i is 1, 2 or 3, one value for each flap
				// sound.
				int i = UnityEngine.Random.Range (1, 4);
				if (i == 4)
					i = 3;
				
				switch (i) {
				case 1:
					DoSound ("coot_flap1", "Sebastian"); 
					break;
				case 2: 
					DoSound ("coot_flap2", "Sebastian"); 
					break;
				case 3: 
					DoSound ("coot_flap3", "Sebastian"); 
					break;
				}
				timerForFlap = timerNew;
			}
		}
	}



}
