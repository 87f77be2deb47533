/*
 * Interacting sets tweezerAttached and disables this object's collider, so it cannot be clicked
 * again. A gamepad click is passed on to the AmpBG background. Every frame, Update keeps the
 * object's height at or above minAlong, and while lowestCurrentPoint is above -9.9, at or above
 * that point too.
 */
using UnityEngine;

public class TweezerScript : ObjectInteractive {

	const float  minAlong=-4.5f;
	private Transform myTransform;
	/// <summary>
	/// A value of -10 means off: it fails the -9.9 test in Update, so that second clamp is skipped.
	/// </summary>
	public float lowestCurrentPoint=-10f;
    public TweezerScript() {}

    private void Awake() {
        myTransform = gameObject.transform;
    }

	public override void Interact(RaycastHit hit, 
				PositionAndNameEventArgs posAName) {
		SetFlag("tweezerAttached",true);
        gameObject.GetComponent<Collider>().enabled = false;
	}

	public override void ClickedByGamePad() {
		AmpBG theBG = (AmpBG)theCalls.FindBackgroundClassInteractive();
		if (theBG) {
			theBG.GamePadSelectedTheTweezer();
		}
	}

	public void ResetLowestCurrentPoint() {
	// after we attach the tweezer, we don't want to move the remaining
	// tweezers so we set this absurdly low value
		lowestCurrentPoint=-10f;
	}

	public void Update() {
		// For example, y = -5 becomes -4.5. With lowestCurrentPoint at -3, y = -4 becomes -3.
		if (myTransform.position.y< minAlong) {
			Vector3 vt=myTransform.position;
			vt.y=minAlong;
			myTransform.position=vt;
		} else if (lowestCurrentPoint >-9.9f) {
			if (myTransform.position.y<lowestCurrentPoint){
				Vector3 vt=myTransform.position;
				vt.y=lowestCurrentPoint;
				myTransform.position=vt;
			}
		}
	}
}
