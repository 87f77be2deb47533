/*
 * Lever that summons the shuttle. While "shuttleHere" is unset, Nelly walks over and reaches up.
 * The shuttle and its wheel are hidden and the shuttle's collider is disabled. Then the shuttle
 * script queues its CallShuttle, which turns these back on. Once the shuttle is here, the lever
 * only shows string 3433.
 */
using UnityEngine;

public class GroatHarbourLeverScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        QueueDisplayStringWithNumber(3432);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!GetFlag ("shuttleHere")) {
			MoveNellyToPosition (new Vector3 (-10.96f, -3.8f, 21.9f), true);
            QueueAnimationForProtagonist("Upward");
            GameObject shuttle = GameObject.Find("Shuttle");
            GameObject shuttleWheel = GameObject.Find("ShuttleWheel");
            if (shuttleWheel != null)
            {
                shuttleWheel.GetComponent<Renderer>().enabled = false;
            }
            if (shuttle != null)
            {
                // With the collider off, the hidden shuttle cannot be clicked until CallShuttle
                // enables it again.
                shuttle.GetComponent<Renderer>().enabled = false;
                shuttle.GetComponent<Collider>().enabled = false;
                GroatHarbourShuttleScript shuttleScript = shuttle.GetComponent<GroatHarbourShuttleScript>();
                if (shuttleScript != null)
                {
                    shuttleScript.QueueCallShuttle();
                }
            }
        }
        else
        {
            QueueDisplayStringWithNumber(3433);
        }
    }
}
