/// <summary>
/// Runs the scope puzzle. Its state is the scope settings string, which holds Lens, Empty, Tug or
/// Dreadnought. Until usedTelescope is set, only refusal lines play. Interacting breaks the lens or
/// takes the coaster back out. Using Coaster or CoasterMain moves the scope to Tug or Dreadnought
/// and first removes whatever was there. QuartermasterBG reads the same string on start to restore
/// visibility, and QuartermasterMellyScript copies it into flags.
/// </summary>
public class QuartermasterLensScript : ObjectInteractive
{	
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		// An unrecognised scope value queues no line.
		string st = GetSettingsString("scope");
		if(st.Equals("Lens"))
		{
			QueueDisplayStringWithNumber(3525,0.0F);
		}
		else if(st.Equals("Empty"))
		{
			QueueDisplayStringWithNumber(3526,0.0F);
		}
		else if(st.Equals("Tug"))
		{
			QueueDisplayStringWithNumber(3527,0.0F);
		}
		else if(st.Equals("Dreadnought"))
		{
			QueueDisplayStringWithNumber(3528,0.0F);
		}
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("usedTelescope"))
		{
			QueueDisplayStringWithNumber(3529,0.0F);
		}
		else
		{
			string st = GetSettingsString("scope");
			if(st.Equals("Lens"))
			{
				// break lens
				QueueBlockTouchEvent();
				MoveNellyToPosition(new UnityEngine.Vector3(-6.74f,-4.39f,21.00f));
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(3530,0.0F);
				QueueHalflongInteractAnimation();
				QueueDoSoundEffect("break_glass", "WB3");
				QueueMakeInvisibleByName("Lens");
				QueueDisplayStringWithNumber(3531,0.0F);
				// The setting changes immediately while the hide and lines run from the queue; the
				// lens is hidden, not added to inventory.
				SetSettingsString("scope", "Empty");
				QueueUnblockTouchEvent();
			}
			else if(st.Equals("Empty"))
			{
				// Reuses Examine, which turns Nelly and queues the Empty line.
				Examine(hit, posAName);
			}
			else if(st.Equals("Tug"))
			{
				MoveNellyToPosition(new UnityEngine.Vector3(-6.74f,-4.39f,21f));
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("Upward");
				QueueHalflongInteractAnimation();
				// Picks the coaster back out of the scope, leaving it empty.
				CollectToInventory("Coaster");
				SetSettingsString("scope", "Empty");
				QueueMakeInvisibleByName("Coaster");
				QueueUnblockTouchEvent();
			}
			else if(st.Equals("Dreadnought"))
			{
				QueueDisplayStringWithNumber(3532,0.0F);
			}
		}
	}
	
	public override void InteractInventory(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		string st = GetSettingsString("scope");	
		if(!GetFlag("usedTelescope"))
		{
			QueueDisplayStringWithNumber(3533,0.0F);
		}
		else if(activeInventory.Equals("Coaster")) // get Coaster, move lens to Tug
		{
			QueueBlockTouchEvent();
			MoveNellyToPosition(new UnityEngine.Vector3(-6.74f,-4.39f,21f));
			QueueAnimationForProtagonist("Downward");
			// The old content comes out first: the lens is broken and hidden, or CoasterMain
			// returns to inventory. Empty and Tug skip straight to the shared steps, so Tug only
			// re-seats the same coaster.
			if(st.Equals("Lens"))
			{
				QueueHalflongInteractAnimation();
				QueueDoSoundEffect("break_glass", "WB3");
				QueueMakeInvisibleByName("Lens");
				QueueDisplayStringWithNumber(3534,0.0F);
			}
			else if(st.Equals("Dreadnought"))
			{
				QueueHalflongInteractAnimation();
				CollectToInventory("CoasterMain");
				// Removing CoasterMain while the alarm conditions hold queues DeactivateLights,
				// which sets turnedOffAlarm and switches the lights off.
				if(GetFlag("gotSword") && GetFlag("underAttack") && !GetFlag("turnedOffAlarm"))
				{
					QueueInvokeInThisObject("DeactivateLights");
				}
			}
			QueueWait(0.5f);
			SetSettingsString("scope", "Tug");
			// The same Coaster scene object is shown for both the Tug and Dreadnought states.
			QueueMakeVisibleByName("Coaster");
			RemoveFromInventory("Coaster");
			QueueUnblockTouchEvent();
		}
		else if(activeInventory.Equals("CoasterMain")) // get CoasterMain, move Coaster to Dreadnought
		{
			QueueBlockTouchEvent();
			MoveNellyToPosition(new UnityEngine.Vector3(-6.74f,-4.39f,21.00f));
			QueueAnimationForProtagonist("Downward");
			if(st.Equals("Lens"))
			{
				QueueHalflongInteractAnimation();
				QueueDoSoundEffect("break_glass", "WB3");
				QueueMakeInvisibleByName("Lens");
				QueueDisplayStringWithNumber(3534,0.0F);
			}
			else if(st.Equals("Tug"))
			{
				QueueHalflongInteractAnimation();
				// In the Tug state the scope holds the Coaster, so it goes back to inventory
				// before CoasterMain takes its place.
				CollectToInventory("Coaster");
			}
			QueueWait(0.5f);
			SetSettingsString("scope", "Dreadnought");
			QueueMakeVisibleByName("Coaster");
			RemoveFromInventory("CoasterMain");
			QueueUnblockTouchEvent();
		}
		else
		{
			// Any other item gets one refusal line and leaves the scope unchanged.
			QueueDisplayStringWithNumber(3536,0.0F);
		}
	}
	
	/// <summary>
	/// Called by name through QueueInvokeInThisObject. Because it sets turnedOffAlarm, the alarm
	/// sequence in QuartermasterBG.Start does not start again.
	/// </summary>
	public	void DeactivateLights()
	{
		SetFlag("turnedOffAlarm", true);	
		theCalls.DeactivateAlarmLights();	
	}	
}
