/*
 * Examining opens the Closeup Coaster Tug overlay loaded from Resources.
 */
using UnityEngine;

public class CoasterInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		NCGUI.LoadAndShowOverlayFromResources ("Closeup Coaster Tug", null);
	}
}
