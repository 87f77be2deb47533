/*
 * Examining opens the Closeup Coaster Dreadnought overlay loaded from Resources.
 */
using UnityEngine;

public class CoasterMainInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		NCGUI.LoadAndShowOverlayFromResources ("Closeup Coaster Dreadnought", null);
	}
}
