/*
 * Examining turns the player downward and shows one fixed line.
 */
using UnityEngine;

public class ChinaTownLanternsScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3872);
	}
}
