/*
 * Every response first faces Nelly downward. Item use is matched by substring: any item name that
 * contains "leece", such as "Filthy Fleece" or "Golden Fleece", gets one string. Every other item
 * gets three strings.
 */
using UnityEngine;

public class RQSeaScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (5020);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (5021);
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		QueueAnimationForProtagonist ("Downward");
		if (activeInventory.Contains ("leece")) {
			QueueDisplayStringWithNumber (5022);
		} else {
			QueueDisplayStringWithNumber (5023);
			QueueDisplayStringWithNumber (5024);
			QueueDisplayStringWithNumber (5025);
		}
	}
}
