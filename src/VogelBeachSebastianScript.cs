/*
 * Forwards examine, interact and item use on the beach's Sebastian object to the
 * TheSebastianScript component on theAppInfos, so his responses come from that one script. If that
 * component is missing, each call does nothing.
 */
using UnityEngine;

public class VogelBeachSebastianScript : ObjectInteractive 
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		
		TheSebastianScript  seb = theAppInfos.GetComponent<TheSebastianScript>();
		
		if (seb != null)
		{
			seb.Examine(hit, posAName);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		TheSebastianScript  seb = theAppInfos.GetComponent<TheSebastianScript>();
		
		if (seb != null)
		{
			seb.Interact(hit, posAName);
		}
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		TheSebastianScript  seb = theAppInfos.GetComponent<TheSebastianScript>();
		
		if(seb != null)
		{
			seb.InteractInventory(hit, posAName, activeInventory);
		}
	}
}
