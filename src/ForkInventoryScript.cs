/*
 * Examining queues a line, turns the protagonist downward, then queues a second line.
 */
using UnityEngine;

public class ForkInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber(2616);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(2617);
	}
}
