using UnityEngine;

/// <summary>
/// Both overrides are empty, so examining or using this item has no effect.
/// </summary>
public class LabelsX4InventoryScript : GeneralInventoryScript 
{
	public override void Examine()
	{
		// do nothing
	}

	public override void Interact()
	{
		// NO - No Interact()
	}
}
