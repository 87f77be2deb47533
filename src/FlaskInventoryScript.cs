/*
 * Queues one description: water in the flask takes priority over gotSpirit, else a default line.
 */
using UnityEngine;

public class FlaskInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		if(GetFlag("waterInFlask")) 
			QueueDisplayStringWithNumber(2555);
		else if(GetFlag("gotSpirit"))
			QueueDisplayStringWithNumber(2556);
		else 
			QueueDisplayStringWithNumber(2557);
	}
}
