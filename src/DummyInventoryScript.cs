/*
 * An empty Examine override, so examining this item does nothing.
 */
using UnityEngine;

public class DummyInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
	}
}
