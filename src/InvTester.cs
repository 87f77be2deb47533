/*
 * An interactive object whose Interact and helper methods all do nothing.
 */
using UnityEngine;

public class InvTester : ObjectInteractive
{
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
	}

	private void Remove()
	{
	}
	
	private void Reset()
	{
	}
	
	private void Clear()
	{
	}
}
