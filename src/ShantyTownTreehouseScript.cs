/*
 * Examining shows two lines. Interacting or using an item passes the same arguments to the
 * ShantyTownLadderScript on the object named Ropeladder, so the treehouse responds exactly as the
 * ladder does.
 */
using UnityEngine;
public class ShantyTownTreehouseScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3679);
        QueueDisplayStringWithNumber(3680);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        // If Ropeladder is not found or has no ladder script, the call does nothing and shows no
        // text.
        GameObject gameObject = ObjectInteractive.theCalls.GameObjectFind("Ropeladder");
        if (gameObject != null)
        {
            ShantyTownLadderScript component = gameObject.GetComponent<ShantyTownLadderScript>();
            if (component != null)
            {
                component.Interact(hit, posAName);
            }
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        GameObject gameObject = ObjectInteractive.theCalls.GameObjectFind("Ropeladder");
        if (gameObject != null)
        {
            ShantyTownLadderScript component = gameObject.GetComponent<ShantyTownLadderScript>();
            if (component != null)
            {
                component.InteractInventory(hit, posAName, activeInventory);
            }
        }
    }
}
