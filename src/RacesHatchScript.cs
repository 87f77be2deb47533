/*
 * Examining the hatch queues one line and interacting queues two; neither turns the character
 * toward it.
 */
using UnityEngine;

public class RacesHatchScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        QueueDisplayStringWithNumber(4960);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4961);
		QueueDisplayStringWithNumber(4962);
	}
}
