/*
 * Back button of the docking board. The first touch saves the board positions through
 * DockingBoardBG, if the background object has one, and then loads level 3. The blocked flag stops
 * any later touch from saving or loading again. Interact and Examine are empty.
 */
using UnityEngine;                                          

public class DockingBoardBackScript : ObjectInteractive
{
    bool blocked;

    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!blocked)
        {
            GameObject bgO = theCalls.FindBackgroundObject();
            if (bgO)
            {
                DockingBoardBG bg=bgO.GetComponent<DockingBoardBG>();
                if (bg)
                {
                    bg.SavePositions();
                }
            }
            blocked = true;
            BackgroundEventsClass be = theAppInfos.gameObject.GetComponent<BackgroundEventsClass>();
            be.LoadLevelForApp(3, false, 1f);
        }
    }


	     public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {}
		 public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) {}
}
