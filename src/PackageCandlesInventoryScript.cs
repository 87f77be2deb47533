/*
 * The first examination queues strings 4742 and 4743 and sets detailedPackageInfo. Every later
 * examination queues only 2594.
 */
using UnityEngine;

public class PackageCandlesInventoryScript : GeneralInventoryScript 
{
	// DO NOT delete anything here
	public override void Examine()
	{
		if (!GetFlag("detailedPackageInfo"))
		{
			QueueDisplayStringWithNumber(4742);
			QueueDisplayStringWithNumber(4743);
			SetFlag("detailedPackageInfo", true);
		}
		else
		{
			QueueDisplayStringWithNumber(2594);
		}
	} 
}
