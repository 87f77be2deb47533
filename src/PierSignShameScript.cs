using UnityEngine;

public class PierSignShameScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3997); //Something to do with shame
		QueueDisplayStringWithNumber(3998); // Wake up
		// Extra line only once visited but shame is unsolved.
		if(GetFlag("beenWalkOfShame") && !GetFlag("monoShame"))
		{
			QueueDisplayStringWithNumber(3999); //Looks like a place to play
		}
	}

}
