/*
 * Horror sign. Its first line always shows; two more are added only once beenChamberOfHorrors is
 * set and while monoFear, which PierBG uses to hide Horror, is not.
 */
using UnityEngine;

public class PierSignHorrorScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3987);// End
		if(GetFlag("beenChamberOfHorrors") && !GetFlag("monoFear"))
		{
			QueueDisplayStringWithNumber(3988); // Only a memory
			QueueDisplayStringWithNumber(3989); // Wake up
		}
	}

}
