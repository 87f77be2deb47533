/*
 * Runs the chamber-of-horrors room and its shooting mini-game. TimedStartGame walks the
 * protagonist into place and queues StartGame, which gathers figures, bullet marks, spare rounds
 * and score sprites by name, dims the lights, moves "MG" into view and sets gameRunning two
 * seconds later. While running, Update pops up random figures, and figure scripts report each shot
 * through BulletFired, AddHit, BulletAt and DequeueSpecific. Twelve hits from twelve shots wins;
 * twelve shots with fewer hits calls Lose. Either ending invokes Hide to restore the room, then
 * Winner or Loser.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChamberOfHorrorsBG : BackgroundClassInteractive {
	public Texture2D crosshairs;
	/// <summary>
	/// Filled in StartGame from "Innocent1".."Innocent8". Each index pairs with the target at the
	/// same index in Naranjas, and Update never shows both of a pair at once.
	/// </summary>
	public GameObject [] Innocents = new GameObject[8];
	public GameObject [] Naranjas = new GameObject[8];
	/// <summary>
	/// Spare-round sprites "bullet_1".."bullet_12". BulletFired hides the one at index
	/// bulletsFired, and RestoreSpares shows them all again.
	/// </summary>
	public GameObject [] Spares = new GameObject[12];
	public int noOfHits = 0;
	public int noOfMisses = 0;
	/// <summary>
	/// Score sprites "score_1".."score_12". ShowScore calls every entry, so StartGame must have
	/// filled all twelve before it runs.
	/// </summary>
	MoveObject[] scores = new MoveObject[12];
	/// <summary>
	/// Seconds since the last pop-up. Update adds Time.deltaTime until the value exceeds
	/// timeForEvent, and ActivateFigure resets it to zero.
	/// </summary>
	float timeEluded = 0;
	/// <summary>
	/// Figures currently up. ActivateFigure raises it, while DequeueOldest and DequeueSpecific
	/// lower it. Update drops the oldest figure once it passes three.
	/// </summary>
	int noOfFigures = 0;
	/// <summary>
	/// Figures in pop-up order. Figures already put down by a shot stay in here and are skipped
	/// later through manuallyDequeued.
	/// </summary>
	Queue toHide = new Queue();
	/// <summary>
	/// Bullet-mark sprites "Bullet1".."Bullet12", enqueued by StartGame and dequeued one per
	/// BulletAt call.
	/// </summary>
	Queue bullets = new Queue();
	public int bulletsFired = 0;
	public bool gameRunning = false;
	/// <summary>
	/// Delay before the next pop-up. It starts at 2 s and ActivateFigure re-rolls it to a value
	/// between 0.2 and 2 s.
	/// </summary>
	float timeForEvent = 2f;
	/// <summary>
	/// Seconds a figure takes to rotate upright. Start lowers it to 0.15 on mobile.
	/// </summary>
	float timeForAppear = 0.2f;
	/// <summary>
	/// Rotation time for a shot figure. FadeOutBullet hides a bullet mark 0.02 s before this ends,
	/// so after 0.05 s.
	/// </summary>
	float timeForDisappear = 0.07f;
	int shots = 0;
	/// <summary>
	/// Names of figures put down by a shot while still in toHide. StartGame creates the list, so it
	/// must run before DequeueOldest or DequeueSpecific.
	/// </summary>
	List<string> manuallyDequeued ;

	int innocentsActive =0;

	/// <summary>
	/// Finds the persistent object by tag if theCalls is unset. Hides the target figure once
	/// "monoFear" is set. Swaps the English sign for the German, French, Italian or Spanish one;
	/// any other language keeps English.
	/// </summary>
	void Start(){
		if(theCalls == null){
			if(persist == null){
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			}
			if(persist){
				theCalls = persist.GetComponent<FunctionCalls>();
			}

		}

		if(GetFlag("monoFear")){
			MakeInvisible("Naranja",true);
		}

		string lanStr = theAppInfos.GetTheSystemLanguage ();
		if(lanStr.Equals("EN") == false){
			if(lanStr.Equals("DE")){
				MakeVisible("shooting_de");
				MakeInvisible("shooting_en",true);
			}
			else if(lanStr.Equals("FR")){
				MakeVisible("shooting_fr");
				MakeInvisible("shooting_en",true);

			}

			else if(lanStr.Equals("IT")){
				MakeVisible("shooting_it");
				MakeInvisible("shooting_en",true);

			}
			else if(lanStr.Equals("ES")){
				MakeVisible("shooting_es");
				MakeInvisible("shooting_en",true);

			}
		}
		if(PersistentScript.MobilePlatform == true){
			timeForAppear = 0.15f;
		}



	}



	/// <summary>
	/// Marks the room visited and queues an intro between a touch block and unblock: a walk, lines
	/// of dialogue and facing animations.
	/// </summary>
	public override void RoomFirstLoad(){




		SetFlag ("beenChamberOfHorrors", true);
		QueueBlockTouchEvent ();
		MoveNellyToPosition (new Vector3 (5.8f, -4.6f, 21.99f));
		QueueDisplayStringWithNumber (3071);
		QueueAnimationForProtagonist ("LeftDownward");
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (3066);
		QueueDisplayStringWithNumber (3067);
		QueueDisplayStringWithNumber (3068);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3069);
		QueueUnblockTouchEvent ();


	}
	/// <summary>
	/// StartGame sits in the queue after the walk and the "LeftUpward" turn, so the game begins
	/// only once the protagonist is in place.
	/// </summary>
	public void TimedStartGame(){
		MoveNellyToPosition (new Vector3 (-1.39f, -4.38f, 21.99f),true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist ("LeftUpward");
		QueueInvokeInThisObject ("StartGame");
		QueueUnblockTouchEvent ();

	}
	public void AddHit(){
		noOfHits++;
		ShowScore (noOfHits);
	}
	/// <summary>
	/// Shows the sprite at index score-1 and hides the rest, except that index 4 stays as it is
	/// once score passes 5, and index 9 once score passes 10. Example: score 7 shows index 6,
	/// leaves 4 alone and hides the others, 9 included. At score 0 all twelve are hidden.
	/// </summary>
	public void ShowScore(int score){
		for (int i = 0; i<12; i++) {
			MoveObject scoreMo = scores [i];
			if (i == score - 1) {
				scoreMo.MakeVisible ();
			}
            else if (i == 4)
            {
                if (score <= 5)
                {
                    scoreMo.MakeInvisible(true);
                }
            }
            else if (i == 9)
            {
                if (score <= 10)
                {
                    scoreMo.MakeInvisible(true);
                }
            }
            else {
               
                scoreMo.MakeInvisible(true);

            }
		}

	}
	/// <summary>
	/// Restricts input to tappable objects and disables the target and gallery colliders so they
	/// can't be clicked mid-game. It then moves "MG" to (0, 0, 21.5) over 1 s and dims the lights
	/// over 2 s.
	/// </summary>
	void StartGame(){
	
		NCConsoleInputModule.RestrictToTappable ();
		manuallyDequeued = new List<string>();
		// Object names are 1-based, so name i fills array slot i-1.
		for (int i = 1; i <= 8; i++) {
			Innocents [i -1] = theCalls.GameObjectFind ("Innocent" + i);
			Naranjas [i -1] = theCalls.GameObjectFind ("Target" + i); 
		}
		for (int j =1; j<=12; j++) {
			bullets.Enqueue (theCalls.GameObjectFind ("Bullet" + j));
			Spares [j - 1] = theCalls.GameObjectFind ("bullet_" + j);
			GameObject score = theCalls.GameObjectFind ("score_" + j);
			if (score) {
				MoveObject scoreMo = score.GetComponent<MoveObject> ();
				if (scoreMo) {
					scores [j - 1] = scoreMo;
				}

			}
		
		
		}
		ShowScore (0);
		theCalls.DisableCollider ("Naranja");
		theCalls.DisableCollider ("Shooting Gallery");



		GameObject mg = theCalls.GameObjectFind ("MG");
		if (mg != null) {
			MoveObject moo = mg.GetComponent<MoveObject> ();
			if (moo != null) {
				moo.SetTargetPosition (new Vector3 (0, 0, 21.5f), 1f, false);
				moo.Unsuspend ();

			}
		}
		BlockInputForSeconds (2);
		// gameRunning turns true only after this delay, matching the 2 s input block. Until then
		// Update spawns nothing and the figure scripts ignore touches.
		Invoke ("GameRunning", 2);
		if (PersistentScript.MobilePlatform) {
			if (PersistentScript.VerySmallScreen) {
				theCalls.ZoomInCameraSmall ();
			}
		}
		GameObject shootingG = theCalls.GameObjectFind ("Shooting Gallery");
		if (shootingG != null) {
			Collider colliderS = shootingG.GetComponent<Collider> ();
			if (colliderS != null) {
				colliderS.enabled = false;

			}
		}

		GameObject dirL = theCalls.GameObjectFind ("Directional light");
		if (dirL != null) {
			LightScript lsDir = dirL.GetComponent<LightScript> ();
			if (lsDir != null) {
				lsDir.SetLightIntensity (0.13f, 2f);
				lsDir.Unsuspend ();
			}
		}
		GameObject pointL = theCalls.GameObjectFind ("PointLight");
		if (pointL != null) {
			LightScript lsPoint = pointL.GetComponent<LightScript> ();
			if (lsPoint != null) {
				lsPoint.SetLightIntensity (1.5f, 2f);
				lsPoint.Unsuspend ();
			}
		}

		// Counters are reset only after setup, so a round starts from zero whatever ended the last
		// one.
		noOfHits = 0;
		noOfMisses = 0;
		bulletsFired = 0;
	}
	public void GameRunning(){
		gameRunning = true;
	}
	/// <summary>
	/// Zeroing gameRunning and the counters stops Update's end checks from firing again. Every
	/// queued figure is put down. Hide runs after 1.5 s and Loser after 3 s, inside the 3 s input
	/// block.
	/// </summary>
	public void Lose(){
		gameRunning = false;
		bulletsFired = 0;
		noOfHits = 0;
		while (toHide.Count > 0) {
			DequeueOldest ();

		}
		BlockInputForSeconds (3);
		Invoke ("Hide", 1.5f);
		Invoke ("Loser", 3);

	
	}

	public override void Update(){
		base.Update ();
		if (gameRunning) {
			if (BackgroundEventsClass.MousePointerCurrentlyActive) {
				
				theGui.ChangeCursorTexture (crosshairs, new Vector2 (0.5f, 0.5f));
			}
			// BulletFired counts every shot, including misses and backdrop hits. Example: 11 hits
			// and 1 miss gives bulletsFired 12 and noOfHits 11, so Lose runs.
			if (bulletsFired >= 12 && noOfHits < 12) {
				Lose ();
			} else if (bulletsFired == 12 && noOfHits == 12) {
				gameRunning = false;
				while (toHide.Count > 0) {
					DequeueOldest ();
				}
				BlockInputForSeconds (3);
				Invoke ("Hide", 1.5f);
				// FailScript sets "missedAtRange" on any touch, so touching an innocent even once
				// rules out the achievement.
				if (GetFlag ("missedAtRange") == false) {
					QueueReportAchievement ("Bang! Bang!");
				}
				Invoke ("Winner", 3);

			} else if (timeEluded > timeForEvent) {
				// The int overload of Random.Range excludes its upper bound, giving a slot from 0
				// to 7. isNaranja 0 means an innocent. Innocents appear at odds of 1 in 2 before 8
				// shots and 1 in 5 from 8 to 10 shots. After that only targets appear. Example: at
				// 9 shots, an innocent appears only when Range(0, 5) returns 0.
				int whichOne = Random.Range (0, 8);
				if (whichOne == 8) {
					whichOne = 7;
				}
				int isNaranja;
				if (bulletsFired < 8) {
					isNaranja = Random.Range (0, 2);
				} 
				else if (bulletsFired < 11) {
					isNaranja = Random.Range (0, 5);

				}
				else{
					isNaranja = 1;
				}
				if (isNaranja == 0) {
					GameObject lookingAt = Innocents [whichOne];
					GameObject opposite = Naranjas [whichOne];
					// If the slot already shows either figure, nothing happens and timeEluded
					// stays over the limit, so the next frame retries.
					if (lookingAt.GetComponent<Renderer>().enabled == false && opposite.GetComponent<Renderer>().enabled == false) {
						ActivateFigure (lookingAt);
						// A fourth figure pushes the oldest one down, keeping at most three up.
						if (noOfFigures > 3) {
							DequeueOldest ();
						}
					}


				} else {
					GameObject lookingAt = Naranjas [whichOne];
					GameObject opposite =  Innocents [whichOne];
					if (lookingAt.GetComponent<Renderer>().enabled == false && opposite.GetComponent<Renderer>().enabled == false ) {
						ActivateFigure (lookingAt);
						if (noOfFigures > 3) {
							DequeueOldest ();
						}
					}




				}


			} else {
				timeEluded += Time.deltaTime;
			}
		}
	}
	/// <summary>
	/// Undoes StartGame's setup. It zooms out on very small mobile screens, raises "MG" to y 15,
	/// re-enables the gallery collider, restores the cursor, lights and input, and one second later
	/// brings back the spares and hides the bullet marks.
	/// </summary>
	void Hide(){
		BlockInputForSeconds (1);
		if (PersistentScript.MobilePlatform) {
			if (PersistentScript.VerySmallScreen) {
				theCalls.ZoomOutCameraSmall ();
			}

		}
		GameObject mg = theCalls.GameObjectFind ("MG");
		if (mg != null) {
			MoveObject moo = mg.GetComponent<MoveObject> ();
			if (moo != null) {
				moo.SetTargetPosition (new Vector3 (0, 15, 21.5f), 1f, false);
				moo.Unsuspend ();

			}
		}
		Invoke ("RestoreSpares", 1);
		Invoke ("RemoveBullets", 1);
		theGui.ChangeToRegularCursor ();
		gameRunning = false;
		GameObject shootingG = theCalls.GameObjectFind ("Shooting Gallery");
		if (shootingG != null) {
			Collider colliderS = shootingG.GetComponent<Collider> ();
			if (colliderS != null) {
				colliderS.enabled = true;

			}
		}
		GameObject dirL = theCalls.GameObjectFind ("Directional light");
		if (dirL != null) {
			LightScript lsDir = dirL.GetComponent<LightScript> ();
			if (lsDir != null) {
				lsDir.SetLightIntensity (1f, 2f);
				lsDir.Unsuspend ();
			}
		}
		GameObject pointL = theCalls.GameObjectFind ("PointLight");
		if (pointL != null) {
			LightScript lsPoint = pointL.GetComponent<LightScript> ();
			if (lsPoint != null) {
				lsPoint.SetLightIntensity (1.5f, 2f);
				lsPoint.Unsuspend ();
			}
		}
		NCConsoleInputModule.Unresticted ();



	}
	void RestoreSpares(){
		for (int i = 0; i < 12; i++) {
			GameObject sp = Spares [i];
			if (sp) {
				SpriteRenderer spr = sp.GetComponent<SpriteRenderer> ();
				if (spr) {
					spr.GetComponent<Renderer> ().enabled = true;
				}
			}
		}
	}
	void RemoveBullets(){
		for(int i =1 ;i <= 12; i++){
			GameObject bullet = theCalls.GameObjectFind ("Bullet" + i);
			if (bullet) {
				SpriteRenderer spr = bullet.GetComponent<SpriteRenderer> ();
				if (spr) {
					spr.GetComponent<Renderer> ().enabled = false;
				}
			}
		}
	}
	/// <summary>
	/// Setting "monoFear" makes Start hide the target figure and COHShootingGallery refuse a new
	/// game. Touch is blocked at once and unblocked through the queue after the closing lines and
	/// HideNaranja.
	/// </summary>
	void Winner(){
		theCalls.BlockTouchEvents ();
		SetFlag ("monoFear", true);
		SetFlag ("justSolvedHorror", true);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (4039,0,false);
		QueueDisplayStringWithNumber (4040,0,false);
		QueueAnimationForProtagonist ("LeftDownward");
		QueueInvokeInThisObject("HideNaranja");
		QueueWait (2);
		QueueAnimationForProtagonist ("Downward");
		QueueWait (0.2f);
		QueueDisplayStringWithNumber (4041,0,false);
		QueueUnblockTouchEvent ();

	}
	public void HideNaranja(){
		theCalls.DisableCollider ("Naranja");
		theCalls.FadeOutObject ("Naranja");


	}
	/// <summary>
	/// Increments the persistent "cohMisses" setting and queues two lines.
	/// </summary>
	void Loser(){
		int loseX = GetValueForSetting ("cohMisses");
		loseX++;
		SetValueForSetting ("cohMisses", loseX);
		QueueDisplayStringWithNumber (4038);
		QueueDisplayStringWithNumber (952);
	}
	/// <summary>
	/// Enables whichever 3D or 2D collider the figure has so it can be shot. It re-rolls the next
	/// delay, queues the figure for DequeueOldest and rotates it upright over timeForAppear. Each
	/// figure needs a MoveObject.
	/// </summary>
	void ActivateFigure(GameObject lookingAt){
		noOfFigures++;
		if (lookingAt.GetComponent<Collider> ()) {
			lookingAt.GetComponent<Collider> ().enabled = true;

		} else if (lookingAt.GetComponent<Collider2D> ()) {
			lookingAt.GetComponent<Collider2D> ().enabled = true;

		}
		timeForEvent = Random.Range (0.2f, 2);
		timeEluded = 0;
		toHide.Enqueue (lookingAt);
		theCalls.DoSound ("lever_click", "MGFG");
		MoveObject moveObject= lookingAt.GetComponent<MoveObject> ();
		moveObject.MakeVisible ();
		moveObject.SetTargetRotation (Quaternion.Euler (0, 0 ,0), timeForAppear);
		moveObject.Unsuspend ();

	
	}
	/// <summary>
	/// Queue.Dequeue throws on an empty queue, so callers check first. Names in manuallyDequeued
	/// belong to figures already put down. Each such name is removed once and the next entry is
	/// taken. Example: with A, B, C queued and A listed, A's name is cleared and B goes down over
	/// 0.3 s.
	/// </summary>
	void DequeueOldest(){
		GameObject toInactive =(GameObject) toHide.Dequeue ();
		while (manuallyDequeued.Count > 0 && manuallyDequeued.Contains (toInactive.name) && toHide.Count > 0) {
			manuallyDequeued.Remove (toInactive.name);
			toInactive = (GameObject) toHide.Dequeue ();
		}
		noOfFigures--;
		if (toInactive.GetComponent<Collider> ()) {
			toInactive.GetComponent<Collider> ().enabled = false;
		} else if (toInactive.GetComponent<Collider2D> ()) {
			toInactive.GetComponent<Collider2D> ().enabled = false;

		}
		MoveObject moveObject= toInactive.GetComponent<MoveObject> ();
		moveObject.SetTargetRotation (Quaternion.Euler (75, 0 ,0), 0.3f);
		moveObject.MakeInvisible (false);
		moveObject.Unsuspend ();

	
	}
	/// <summary>
	/// Puts a shot figure down over timeForDisappear but leaves it in toHide. The recorded name
	/// lets DequeueOldest skip it later.
	/// </summary>
	public void DequeueSpecific(GameObject toDeactivate){
		manuallyDequeued.Add (toDeactivate.name);
		noOfFigures--;
		if (toDeactivate.GetComponent<Collider> ()) {
			toDeactivate.GetComponent<Collider> ().enabled = false;
		} else if (toDeactivate.GetComponent<Collider2D> ()) {
			toDeactivate.GetComponent<Collider2D> ().enabled = false;

		}
		MoveObject moveObject= toDeactivate.GetComponent<MoveObject> ();
		moveObject.SetTargetRotation (Quaternion.Euler (75, 0 ,0), timeForDisappear);
		moveObject.MakeInvisible (false);
		moveObject.Unsuspend ();
	
	}
	/// <summary>
	/// Used for shots on figures. The mark is placed at the hit point and hidden again by
	/// FadeOutBullet.
	/// </summary>
	public void BulletAt(Vector3 pos, GameObject tO){
		shots++;
		GameObject bullet = (GameObject)bullets.Dequeue ();
		bullet.transform.position = new Vector3 (pos.x, pos.y, pos.z);
		bullet.GetComponent<Renderer> ().enabled = true;
		StartCoroutine(FadeOutBullet(bullet));
	}

	/// <summary>
	/// Used for backdrop shots. The mark stays until RemoveBullets hides it, and bg picks sorting
	/// order 11 over 16.
	/// </summary>
	public void BulletAt(Vector3 pos, bool bg){
		shots++;
		GameObject bullet = (GameObject)bullets.Dequeue ();
		bullet.transform.position = new Vector3 (pos.x, pos.y, pos.z);
		if (bg) {
			bullet.GetComponent<Renderer> ().sortingOrder = 11;
		} else {
			bullet.GetComponent<Renderer> ().sortingOrder = 16;
		}
		bullet.GetComponent<Renderer> ().enabled = true;


	}
	IEnumerator FadeOutBullet(GameObject bullet){

		yield return new WaitForSeconds (timeForDisappear - 0.02f);
		bullet.GetComponent<Renderer> ().enabled = false;
	

	}
	/// <summary>
	/// bulletsFired is read before it is incremented, so it serves as the 0-based index: the first
	/// shot hides "bullet_1".
	/// </summary>
	public void BulletFired(){
		DoGunshotRange();
		GameObject spare = Spares [bulletsFired];
		if (spare) {
			SpriteRenderer spr = spare.GetComponent<SpriteRenderer> ();
			if (spr) {
				spr.GetComponent<Renderer> ().enabled = false;
			}
		}
		bulletsFired++;
	}













}
