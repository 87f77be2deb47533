using UnityEngine;

/// <summary>
/// Roundhouses: examine only.
/// </summary>
public class GVillageRoundhousesScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4234);
		
	}
	


}
