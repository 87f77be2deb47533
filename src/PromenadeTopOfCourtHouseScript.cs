/*
 * Crossing point on the promenade. Interacting sends Nelly to one of two fixed spots, chosen by
 * which side of a dividing x value she stands on. Examining is passed on to the scene's background
 * object, as if the background itself had been touched.
 */
using UnityEngine;

public class PromenadeTopOfCourtHouseScript : ObjectInteractive {

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveObject theMover = GetNellyMover();
        if(theMover != null) {
            float xPos = theMover.GetPosition().x;
            bool moveRight = false;
            // Split at x = -1.11. Standing at x = 2.0 sends Nelly to the spot near x = -3.0, and
            // standing at x = -5.0 sends her to the spot near x = 4.5. If there is no mover,
            // nothing happens.
            if(xPos > -1.11f) {
                moveRight = true;
            }

            if(moveRight == true) {
                MoveNellyToPosition(new Vector3(-2.998671f, -0.543084f, 21.99f), true);
            } else {
                MoveNellyToPosition(new Vector3(4.51098f, -1.507449f, 21.99f), true);
            }
        }
    }

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        BackgroundClassInteractive theBG = theCalls.FindBackgroundClassInteractive();
        if(theBG != null) {
            theBG.Touched(hit, posAName);
        }
    }
}
