/*
 * Sets up the Chinatown room and keeps its overlays in step with which side of the restaurant the
 * protagonist is on. On the first visit Start seeds the candle and mood settings. It opens the
 * door after "notFirstTimeRest", sorts the protagonist inside or outside by x position, and picks
 * the candle, exit and gong visuals from flags. Update swaps the two overlays when she crosses x =
 * 2. DetermineFatMood maps the candle setting to a mood and raises the matching "fatmood" flag.
 */
using UnityEngine;

public class ChinaTownBG : BackgroundClassInteractive {
	MoveObject nellyMo;
	Transform nellyTr;

	/// <summary>
	/// True while the protagonist is outside. Update uses it so the overlays change on a crossing
	/// rather than every frame.
	/// </summary>
	bool outsideGoable = true;
	/// <summary>
	/// Number of the last room, read from "previousRoom". Start places the protagonist at a fixed
	/// spot facing down when it is 23.
	/// </summary>
	int prev;
	void Start(){
		if (nellyMo == null) {
			nellyMo = theCalls.GetNellyMover ();
		}
		if (GetFlag ("beenInChina")==false) {
			SetSettingsString ("currentCandle", "Startled Muskrat Candle");
			SetSettingsString ("fatMood", "angry");
			SetFlag ("currentCandleMelty", true);
			SetFlag ("beenInChina", true);
		}
		prev = theAppInfos.GetSetting ("previousRoom");
		if (GetFlag ("notFirstTimeRest") == true) {
			QueueMakeInvisibleByName ("Door");
			QueueMakeVisibleByName ("Door Open");
			QueueMakeVisibleByName ("Door Open InFront");

		}
		Vector3 nellyPos = Vector3.zero;
		if (nellyMo != null) {
			nellyPos = nellyMo.GetPosition ();
			nellyTr = nellyMo.GetTransform();
		}
		// A zero position means no mover was found, so placement is skipped.
		if (nellyPos != Vector3.zero) {
			// She stays put if she is flagged inside with x > 1, or if x ≥ 5.5. In that case bin
			// "WB3" is drawn behind her and the front door piece is hidden. From x 0.2 up, she is
			// otherwise beamed outside. Example: x 3 without the inside flag beams her out; with
			// the flag she stays.
			if ((GetFlag ("nellyInsideJunkRestaurant") == true && nellyPos.x > 1f) || nellyPos.x >= 5.5f) {
				GameObject bin = theCalls.GameObjectFind ("WB3");
				if (bin != null) {
					ObjectInteractive oi = bin.GetComponent<ObjectInteractive> ();
					if (oi != null) {
						oi.SetSortingLayerName ("BehindNelly");
					}
				}
				QueueMakeInvisibleByName ("Door Open InFront");
			} else if (nellyPos.x >= 0.2f) {
				BeamAndResetNellyToPositionWithSize (new Vector3 (-1.37f, -4.4f, 21.99f),0.45f);
				// Updated so the side test below sees the new outside spot.
				nellyPos = new Vector3 (-1.37f, -4.4f, 21.99f);
				SetFlag ("nellyInsideJunkRestaurant", false);
				if (GetFlag ("notFirstTimeRest") == true) {
					QueueMakeVisibleByName ("Door Open InFront");
				}
			}
			if (nellyPos.x < 0.2f) {//nelly on outside of restaurant
				SetFlag ("nellyInsideJunkRestaurant", false);
				outsideGoable = true;
				MakeInvisible ("ChinatownOverlay", true);
				MakeVisible ("RestaurantOverlay");

			} else {//nelly inside restaurant
				SetFlag ("nellyInsideJunkRestaurant", true);
				outsideGoable = false;
				MakeVisible ("ChinatownOverlay");
				MakeInvisible ("RestaurantOverlay", true);
			}
		}
		if (GetFlag ("currentCandleMelty") == true) {
			MakeInvisible ("Candle", true);
			MakeVisible ("CandleDribbly");
		} else {
			MakeVisible ("Candle");
			MakeInvisible ("CandleDribbly", true);
		}
		// Before the junk shop is visited, "changSleeping" is forced on. After that, the exit is
		// hidden only while it is off.
		if (!GetFlag ("beenInJunkShop")) {
			SetFlag ("changSleeping", true);
		} else if (GetFlag ("changSleeping") == false)  {
			 MakeOnlyInvisible ("Junk Shop Exit");
		}
		if (prev == 23) {
			BeamAndResetNellyToPositionWithSize (new Vector3 (-5.828f, -2.685f, 22f), 0.45f);
			DoAnimationForObject ("Downward", "Nelly");
		}


		if (GetFlag ("GongHidden") == true) {
			MakeInvisible ("Gong", true);
		}
	}
	public void ShowTut(){
		SetFlag ("tutRemindMapShowed", true);
		TutorialManager.ShowTutorial ("Map");
	}
	public override void Update(){
		base.Update ();
		// Retries fetching the mover and transform every frame and does nothing until they exist.
		if (nellyTr == null) {
			if (nellyMo == null) {
				nellyMo = theCalls.GetNellyMover ();
			}
			if (nellyMo) {
				nellyTr = nellyMo.GetTransform ();
			}

		}
		if(nellyTr == null){
			return ;
		}
		float nellyTrueX = nellyTr.position.x;
		// At exactly x = 2 neither branch runs, so the overlays keep their state.
		if (nellyTrueX > 2 && outsideGoable) {//nelly on inside of restaurant
			MakeVisible ("ChinatownOverlay");
			MakeInvisible ("RestaurantOverlay", true);
			outsideGoable = false;

		} else if (nellyTrueX < 2 && !outsideGoable) {//nelly on outside of restaurant
			MakeInvisible ("ChinatownOverlay", true);
			MakeVisible ("RestaurantOverlay");
			outsideGoable = true;
		}
	}

	/// <summary>
	/// Sets "fatmood"+mood true for the entry equal to the trimmed mood and every other entry
	/// false. An unknown mood clears all twelve.
	/// </summary>
	void SetMoodFlag(string mood){
		string [] moods = {"wise", "calm","charming","generous",
			"angry", "slimming", "paranoid", "memory", "sleepy", "confused",
			"depressed", "energised"};
		foreach (string fm in moods) {
			if (!string.IsNullOrEmpty (fm)) {
				if (fm.Equals (mood.Trim ())) {
					theCalls.SetFlag ("fatmood" + mood, true);
				} else {
					theCalls.SetFlag ("fatmood" + fm, false);
				}
			}
		}
	}
	public void DetermineFatMood(){
		DetermineFatMood (false);
	}
	/// <summary>
	/// withSniff first queues the "ModifiedInteract" animation on "Fat" and a 2 s wait. A candle
	/// not listed leaves "fatMood" unchanged, so the old mood is applied again. Example: "Owl
	/// Essence Candle" gives "charming", leaving only "fatmoodcharming" set.
	/// </summary>
	public void DetermineFatMood(bool withSniff){
		SetFlag ("fatsMoodDeterminedBefore", true);
		if (withSniff == true) {
			QueueAnimationWithNameForObjectName ("ModifiedInteract", "Fat");
			QueueWait (2f);
		}
			
			
		string currentCandle = GetSettingsString ("currentCandle");
		if (currentCandle.Equals ("Lotus Miasma Candle")) {
			SetSettingsString ("fatMood", "depressed");
		} else if (currentCandle.Equals ("Startled Muskrat Candle")) {
			SetSettingsString ("fatMood", "calm");
		} else if (currentCandle.Equals ("Jasmine Mist Candle")) {
			SetSettingsString ("fatMood", "memory");
		} else if (currentCandle.Equals ("Welsh Nettle Candle")) {
			SetSettingsString ("fatMood", "paranoid");
		} else if (currentCandle.Equals ("Owl Essence Candle")) {
			SetSettingsString ("fatMood", "charming");
		} else if (currentCandle.Equals ("Saffron Vapour Candle")) {
			SetSettingsString ("fatMood", "angry");
		} else if (currentCandle.Equals ("Cinnamon Fog Candle")) {
			SetSettingsString ("fatMood", "generous");
		} else if (currentCandle.Equals ("Goat Aura Candle")) {
			SetSettingsString ("fatMood", "energised");
		} else if (currentCandle.Equals ("Summer Smog Candle")) {
			SetSettingsString ("fatMood", "sleepy");
		} else if (currentCandle.Equals ("Berry Drizzle Candle")) {
			SetSettingsString ("fatMood", "slimming");
		} else if (currentCandle.Equals ("Camembert Funk Candle")) {
			SetSettingsString ("fatMood", "confused");
		} else if (currentCandle.Equals ("Dandylion Dew Candle")) {
			SetSettingsString ("fatMood", "wise");
		} 
		SetMoodFlag (GetSettingsString ("fatMood"));

		}


}
