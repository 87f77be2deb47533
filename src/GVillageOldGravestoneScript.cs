using UnityEngine;

/// <summary>
/// Old gravestone: look and use each give fixed lines.
/// </summary>
public class GVillageOldGravestoneScript : ObjectInteractive {


	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4244);
		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		QueueDisplayStringWithNumber (4237);
		QueueDisplayStringWithNumber (4238);
		
	}
	


}
