/*
 * Examining the tea-shop sign turns Nelly toward it and shows one line.
 */
using UnityEngine;
public class TeaShopSignScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4949);
	}
}
