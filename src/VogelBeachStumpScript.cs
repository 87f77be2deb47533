/*
 * Gives the stump its own description, but hands taps and the Sebastian item to the script on the
 * Path object, so both objects behave as one.
 */
using UnityEngine;

public class VogelBeachStumpScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(-1.42f, 1.5f, 21.9f));
		QueueDisplayStringWithNumber(4849);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Find path script and let it react
		GameObject tempObj = theCalls.GameObjectFind("Path");
		// If Path or its script is missing, the tap does nothing at all, with no default response.
		if(tempObj)
		{
			VogelBeachPathScript pathScript = tempObj.GetComponent<VogelBeachPathScript>();
			if(pathScript)
				pathScript.Interact(hit, posAName);
		}
	} 

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) 
	{
		// Only Sebastian, before VBPathEnabled is set, is forwarded; any other item, a path that
		// is already enabled, or a missing Path object or script gets the default inventory
		// response.
		if(activeInventory.Equals("Sebastian") && (GetFlag("VBPathEnabled") == false))
		{
			GameObject tempObj = theCalls.GameObjectFind("Path");
			if(tempObj)
			{
				VogelBeachPathScript pathScript = tempObj.GetComponent<VogelBeachPathScript>();
				if(pathScript)
					pathScript.InteractInventory(hit, posAName, activeInventory);
				else
					base.InteractInventory(hit, posAName, activeInventory);
			}
			else
				base.InteractInventory(hit, posAName, activeInventory);
		}
		else
			base.InteractInventory(hit, posAName, activeInventory);
	}

	/// <summary>
	/// Shows the SebastianHelp tutorial.
	/// </summary>
	private void ShowTutorial() 
	{
		TutorialManager.ShowTutorial("SebastianHelp");
	}
}
