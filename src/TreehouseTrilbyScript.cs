/*
 * MoveTrilbyBack puts the trilby on the BehindNelly sorting layer at order 5.
 */
using UnityEngine;
public class TreehouseTrilbyScript : ObjectInteractive
{
	public void MoveTrilbyBack ()
	{
		SetSortingLayerName ("BehindNelly");
		SetSortingLayerOrder (5);
	}
}
