/*
 * Right lever of the lock. Interacting turns LockDialArea by -45 degrees over 0.2, schedules
 * Return to bring it back to zero over 0.5 after 0.3, records input 1 through the background's
 * AddLeftRight and plays a click.
 */
using UnityEngine;

public class WOSRightButtonScript : ObjectInteractive 
{
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		GameObject gameobject=theCalls.GameObjectFind("LockDialArea");
		if(gameobject!=null)
		{
			MoveObject moveObject=gameobject.GetComponent<MoveObject>();
			if(moveObject!=null)
			{
				moveObject.SetRelativeTargetRotation(new Vector3(0,0,-45), 0.2f);
				moveObject.Unsuspend();
				// Return is scheduled only when the dial and its MoveObject exist, while the
				// AddLeftRight call and the click happen in every case.
				Invoke("Return",0.3f);
			}
		}
		GameObject game = GameObject.FindGameObjectWithTag("BackgroundTag");
		if(game!=null)
		{
			game.GetComponent<WalkOfShameBG>().AddLeftRight(1);
		}
		DoSound("lever_click");
	}
	
	private void Return()
	{
		GameObject gameobject=theCalls.GameObjectFind("LockDialArea");
		if(gameobject!=null)
		{
			MoveObject moveObject=gameobject.GetComponent<MoveObject>();
			if(moveObject!=null)
			{
				moveObject.SetTargetRotation(Quaternion.Euler(0,0,0), 0.5f);
				moveObject.Unsuspend();
			}
		}
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(5031);
	}
}
