/*
 * Plays the Idle animation on the object named Bell whenever ResetBell is called.
 */
using UnityEngine;

public class FlashbackBellScript : ObjectInteractive {
	void ResetBell(){
		Animate("Bell","Idle");
	}
}
