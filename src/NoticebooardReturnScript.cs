/*
 * Exit hotspot. Touching it queues a load of level 9, the Nave, and Interact and Examine are
 * overridden to do nothing.
 */
using UnityEngine;

public class NoticebooardReturnScript : ObjectInteractive 
{	
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueLevelLoad(9);//9 is Nave
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{

	}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
