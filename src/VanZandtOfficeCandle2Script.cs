/*
 * Candle object that sets "OtherCandle" to its ModifiedIdle animation on start. Its touch,
 * examine, interact and inventory handlers are overridden with empty bodies.
 */
using UnityEngine;

public class VanZandtOfficeCandle2Script : ObjectInteractive
{
    private void Start()
    {
        Animate("OtherCandle", "ModifiedIdle");
    }

    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
	}

}
