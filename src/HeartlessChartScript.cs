/*
 * Examining the chart turns Nelly toward it and shows two lines; interacting shows a single line
 * without turning her.
 */
using UnityEngine;

public class HeartlessChartScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4145); 
        QueueDisplayStringWithNumber(4146); 
    }


    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(4147); 
    }
}
