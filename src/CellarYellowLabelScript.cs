/*
 * Clicking the yellow label forwards to the cask's GeneralLabelScript: examining reads the cask,
 * and interacting takes the label off until labelSolved is set.
 */
using UnityEngine;

public class CellarYellowLabelScript : ObjectInteractive {
	public string labelName = "Yellow";
	GameObject associatedCask;
	GeneralLabelScript associatedLS;
	Vector3 associatedPos;
	string associatedDir;

	void Start()
	{
		// The cask is looked up as "<labelName> Cask"; if it or its script is missing, both
		// actions do nothing before the puzzle is solved.
		associatedCask = theCalls.GameObjectFind(labelName+" Cask");
		if(associatedCask != null) {
			associatedLS = associatedCask.GetComponent<GeneralLabelScript>();
		}
	}
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		if(associatedLS != null) {
			associatedLS.Examine(hit, posAName);
		}
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		if(!GetFlag("labelSolved")) {
			if(associatedLS != null) {
				associatedLS.CollectLabel(labelName);
			}
		} else {
			QueueDisplayStringWithNumber(3757);
		}
	}
}
