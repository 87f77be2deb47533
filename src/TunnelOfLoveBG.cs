/*
 * Background for the claw game room. Start hides Mono and Chica once the game has been won, and
 * sets "playingCrane" and "beenTunnelOfLove" on every load. Winner lifts the input restriction
 * from TOLCraneScript.StartGame, restores the lighting, queues Chica's reaction and the "27: Love"
 * dialogue, and records the win.
 */
using UnityEngine;

public class TunnelOfLoveBG : BackgroundClassInteractive
{
	void Start()
	{
		if (GetFlag("monoLove"))
		{
			MakeInvisible("MonoDark");
			MakeInvisible("MonoLight");
			MakeInvisible("Chica");
		}
		SetFlag("playingCrane",true);
		SetFlag("beenTunnelOfLove",true);
	}

	public void Winner()
	{

		NCConsoleInputModule.Unresticted();

		MakeInvisible("MonoDark");
		MakeInvisible("MonoLight");
		MakeVisible("GameDark");
		// Blocks input for 12 seconds while the queued reaction and dialogue play.
		QueueBlockInputForSeconds(12.0f);
		QueueAnimationWithNameForObjectName("Interact","Chica");
		QueueWait(2.0f);
        MoveNellyToPosition(new Vector3(-0.71f, -5.64f, 21.99f));
		QueueAnimationForProtagonist("RightUpward");
		QueueDoDialogue("27: Love", 2);
		// These flags are set immediately rather than queued, so they already hold while the
		// queued dialogue runs.
		SetFlag("monoLove",true);
		SetFlag("justSolvedLove",true);
	}

	void HideChica()
	{
		theCalls.FadeOutObject("Chica");
		theCalls.DisableCollider("Chica");
	}

}
