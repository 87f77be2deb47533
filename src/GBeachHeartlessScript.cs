/*
 * Gives this beach object fixed responses: examining turns Nelly left-downward and queues one
 * line, and interacting queues another.
 */
using UnityEngine;

public class GBeachHeartlessScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        QueueAnimationForProtagonist("LeftDownward");
        QueueDisplayStringWithNumber (4163);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        QueueDisplayStringWithNumber (4164);
	}
}
