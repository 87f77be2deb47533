using UnityEngine;

/// <summary>
/// Both examining and interacting close the lock puzzle by calling EndLock on the background's
/// WalkOfShameBG. The call is skipped when the object or the component is missing, and Unity's bool
/// conversion also treats destroyed objects as missing.
/// </summary>
public class WOSLockCloserScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		GameObject game=theCalls.FindBackgroundObject();
		if(game)
		{
			WalkOfShameBG wosBG = game.GetComponent<WalkOfShameBG>();
			if(wosBG)
			{
				wosBG.EndLock();
			}
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		GameObject game=theCalls.FindBackgroundObject();
		if(game)
		{
			WalkOfShameBG wosBG = game.GetComponent<WalkOfShameBG>();
			if(wosBG)
			{
				wosBG.EndLock();
			}
		}
	}
}
