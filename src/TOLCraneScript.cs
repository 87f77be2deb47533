/*
 * Starts the claw game from the crane hotspot. Interact checks flags and, when the game is
 * playable, walks the protagonist over, swaps the lighting objects and queues StartGame. StartGame
 * slides the "MG" object into place, hides the boardwalk scene and queues animations on all six
 * prizes. One second later it calls ShowWB and MovePrizes through Unity's Invoke. MovePrizes sets
 * prizesMoving on the Grabber's ClawControllerScript, which starts that script's Update cycle, and
 * then shows "Go Back".
 */
using UnityEngine;

public class TOLCraneScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4047);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        // Clears pending path and animations, so the steps queued below start from an empty queue.
        theCalls.ClearPathAndAnimations();
		if (!GetFlag("playingCrane") || !GetFlag("spokenElChica"))
			QueueDisplayStringWithNumber(4048);
		else
		{	
			if (!GetFlag("monoLove"))
			{
				QueueDisplayStringWithNumber(4049);
                MoveNellyToPosition(new Vector3(3.41f, -5.18f, 21.9f));
				QueueAnimationForProtagonist("RightUpward");
				QueueHalflongInteractAnimation();
				QueueMakeInvisibleByName("GameDark");
				QueueMakeInvisibleByName("MonoDark");
				QueueMakeVisibleByName("MonoLight");
				QWait(0.5f);
				// StartGame runs only after the walk, the animations and the half-second wait
				// queued ahead of it.
				QueueInvokeInThisObject("StartGame");
			}
			else
			{
				QueueDisplayStringWithNumber(4061);
			}
		}
	}

	public void StartGame()
	{
        if (PersistentScript.MobilePlatform && PersistentScript.VerySmallScreen)
        {
            theCalls.ZoomInCameraSmall();
        }

        // Limits console input to tappable objects. TunnelOfLoveBG.Winner lifts this with
        // Unresticted.
        NCConsoleInputModule.RestrictToTappable();

		GameObject mgGO = GameObject.Find("MG");
		if (mgGO != null)
		{
			MoveObject mgMO = mgGO.GetComponent<MoveObject>();
			if (mgMO != null)
			{
				// Sets MG's target to x 0, y 0, z 21.5 and unsuspends it so it begins moving
				// there.
				mgMO.SetTargetPosition(new Vector3(0.0f, 0.0f, 21.5f), 1.0f);
				mgMO.Unsuspend();
			}
		}

		// Invoke timers count real time on their own, independent of the queued QWait and prize
		// animations below.
		Invoke("ShowWB", 1.0f);

		MakeInvisible("Boardwalk", true);
		MakeInvisible("Crane", true);
		MakeInvisible("Prizes", true);
		theCalls.DisableCollider("Chica");
		Animate("Chica","Right");
		
		QWait(1.0f);
		QAnimForObjectName("SecondModifiedInteract", "Lep");
		QAnimForObjectName("SecondModifiedInteract", "Bottle");
		QAnimForObjectName("SecondModifiedInteract", "Baron");
		QAnimForObjectName("SecondModifiedInteract", "Coot");
		QAnimForObjectName("SecondModifiedInteract", "Ship");
		QAnimForObjectName("SecondModifiedInteract", "Mono");

		Invoke("MovePrizes", 1.0f);
	}
	
	private void ShowWB()
	{
		MakeVisible("wb3");
	}
	
	private void MovePrizes()
	{
        // Setting this flag starts ClawControllerScript.Update's cycle. The first prize moves once
        // that script's timer reaches 2.1 seconds.
        theCalls.GameObjectFind("Grabber").GetComponent<ClawControllerScript>().prizesMoving = true;
        // On very small mobile screens, "Go Back" is moved to a fixed spot before it is shown.
        if (PersistentScript.MobilePlatform && PersistentScript.VerySmallScreen)
        {
            GameObject gb = theCalls.GameObjectFind("Go Back");
            if (gb)
            {
                gb.transform.position = new Vector3(-6.6f, -3.36f, 22.0f);
            }
        }
        MakeVisible("Go Back");
	}

}
