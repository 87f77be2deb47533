/*
 * Shows the pressed button for 0.3 with touch blocked, then restores the normal button and calls
 * EndLock on the background's WalkOfShameBG if a background object is found.
 */
using UnityEngine;

public class WOSCloseButtonScript : ObjectInteractive 
{
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		theCalls.BlockTouchEvents();
		MakeVisible("ButtonPressed");
		MakeInvisible("Button", true);
		Invoke("End", 0.3f);
	}
	
	private void End()
	{
		MakeVisible("Button");
		MakeInvisible("ButtonPressed", true);
		GameObject back = theCalls.FindBackgroundObject();
		if(back!=null)
		{
			back.GetComponent<WalkOfShameBG>().EndLock();
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
