/*
 * The organ door opens the lock puzzle only after the card game is lost and before changedTune is
 * set. Its examine text adds 4064 in that state, or 4065 once changedTune is set.
 */
using UnityEngine;

public class WOSOrganDoorScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4063);
		if(GetFlag("lost3Card") && !GetFlag("changedTune"))
		{
			QueueDisplayStringWithNumber(4064);
		}else if(GetFlag("changedTune"))
		{
			QueueDisplayStringWithNumber(4065);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Three states: before a loss it shows 4066, after a loss without changedTune it walks up
		// and opens the puzzle after a half-long interact animation, and with changedTune it shows
		// 4070.
		if(!GetFlag("lost3Card"))
		{
			QueueDisplayStringWithNumber(4066);
		}else if(!GetFlag("changedTune"))
		{
			MoveNellyToPosition(new Vector3(-2.98f, -4.59f, 21.99f));
			NellyLookingDirection("LeftUpward");
			QueueHalflongInteractAnimation();
			QueueInvokeInThisObject("OpenDoorPuzzle");
		}else
		{
			QueueDisplayStringWithNumber(4070);
		}
	}
	
	/// <summary>
	/// Slides Lock into place over 2.5 and shows the back arrow once that move ends. The background
	/// is marked lockVisible and its recorded left/right entries are cleared with ClearLeftRight.
	/// </summary>
	private void OpenDoorPuzzle()
	{
		GameObject game=GameObject.Find("Lock");
		if(game!=null)
		{
			MoveObject gameMO=game.GetComponent<MoveObject>();
			if(gameMO!=null)
			{
				gameMO.SetTargetPosition(new Vector3(-1.85f, 0.14f, 20f), 2.5f);
				gameMO.Unsuspend();
				Invoke("MakeArrowVisible", 2.5f);
			}
		}
		GameObject back = theCalls.FindBackgroundObject();
		if(back)
		{
			WalkOfShameBG wosBG = back.GetComponent<WalkOfShameBG>();
			if(wosBG)
			{
				wosBG.lockVisible = true;
				wosBG.ClearLeftRight();
			}
		}
	}
	
	private void MakeArrowVisible()
	{
		MakeVisible("backArrowLock");
	}
}
