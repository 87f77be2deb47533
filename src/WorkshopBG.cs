/*
 * Sets up the workshop: Start blocks touch, plays Rackham's "MAlt1" animation, calls RackhamRoof
 * and renames the lever while it is still wanted. RoomLoad then places Nelly and queues the
 * unblock.
 */
using UnityEngine;

public class WorkshopBG : BackgroundClassInteractive
{
    void Start()
    {
        QueueBlockTouchEvent();
        Animate("Rackham", "MAlt1", false);
        RackhamRoof();
        if (GetFlag("lookingForLever") && !GetFlag("collectedLever"))
        {
            GameObject lever_temp = theCalls.GameObjectFind("Lever");
            if (lever_temp)
            {
                WorkshopLeverScript lever_ws = lever_temp.GetComponent<WorkshopLeverScript>();
                if (lever_ws)
                {
                    // The lever gets name 183 only while it is being sought and has not yet been
                    // collected.
                    lever_ws.RenameObject(183);
                }
            }
        }
    }

    public override void RoomLoad()
    {
        MoveNellyToPosition(new Vector3(-4.01f, -5.42f, 21.99f));
        QueueAnimationForProtagonist("RightDownward");
        QueueUnblockTouchEvent();
    }
}
