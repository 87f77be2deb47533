using UnityEngine;

public class PierSignLoveScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3993); // A happy memory
		QueueDisplayStringWithNumber(3994); // Wake up
		// Extra line only once the tunnel is visited but love is unsolved.
		if(GetFlag("beenTunnelOfLove") && !GetFlag("monoLove"))
		{
			QueueDisplayStringWithNumber(3995); //Looks like a place to play
		}
	}

}
