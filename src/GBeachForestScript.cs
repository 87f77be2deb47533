/*
 * Gives this beach object fixed responses: examining turns Nelly toward it and queues two lines,
 * and interacting queues two others.
 */
using UnityEngine;

public class GBeachForestScript : ObjectInteractive
	{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4167);
		QueueDisplayStringWithNumber (4168);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (4169);
		QueueDisplayStringWithNumber (4170);
	}
	}
