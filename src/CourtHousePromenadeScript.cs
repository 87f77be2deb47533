/*
 * Scripts the path to the promenade: interacting walks Nelly there, clears subtitles and loads
 * level 11.
 */
using UnityEngine;

public class CourtHousePromenadeScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3609);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-7.89F, -3.13F, 21F), true);
		QueueAnimationForProtagonist("LeftUpward");
		// Queued by name so the subtitle purge runs just before the level load rather than when
		// the walk is set up.
		QueueInvokeInThisObject("DeactivateSubs");
		QueueLevelLoad(11);
	}
	
	public void DeactivateSubs()
	{
		NCGUI.PurgeSubtitles();
	}
}
