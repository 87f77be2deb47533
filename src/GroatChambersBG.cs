/*
 * Start records the visit and, once allowedSeeGroat is set, hides Under Portrait and moves
 * PositionFarRight. Update pins the CameraRB body when the protagonist passes x 2 and releases it
 * on the way back, using moved as a one-shot edge flag so each change happens once per crossing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroatChambersBG : BackgroundClassInteractive {
    MoveObject nellyMove;
    bool moved;
    public bool allowed;
    bool calledBack;
    GameObject theRigidBody;
    RBScript theRBS;

	void Start()
	{
        nellyMove = GetNellyMover();
        if (GetFlag("allowedSeeGroat")) {
	        MakeInvisible("Under Portrait", true);
	        PositionFarRight = new Vector3(7.201129f, -4.547727f, 21.8f);
	        allowed = true;
        }
        SetFlag("beenGroatChambers", true);
        DoAnimationForObject("LeftDownward", "Sebastian");
    }

    public override void RoomLoad()
    {
        MoveNellyToPosition(new Vector3(-14.23f, -3.49f, 21.99f));
        // Resetting moved on load lets the first Update after loading evaluate the boundary again.
        moved = false;
    }

    public override void Update()
    {
        base.Update();

        float currentX = nellyMove.GetPosition().x;

        if (currentX > 2f)
        {
            if (!moved)
            {
                moved = true;

                if (theRigidBody==null) {
    				theRigidBody = GameObject.Find("CameraRB");
    			}
    			if (theRigidBody) {
    				if (theRBS==null) {
    					theRBS = theRigidBody.GetComponent<RBScript>();
    				}
    				if (theRBS) {
    					// Pinned at x 7.35. The release below re-enables only horizontal movement.
    					theRBS.MoveRBToPosition(new Vector3(7.35f, 0, 2), true);
    					theRBS.DisableHorizontalMovementAfterMovement();
    				}
    			}
            }
        }
        else
        {
            if (moved)
            {          
                moved = false;

        		if (theRigidBody==null) {
    				theRigidBody = GameObject.Find("CameraRB");
    			}
    			if (theRigidBody) {
    				if (theRBS==null) {
                        theRBS = theRigidBody.GetComponent<RBScript>();
    				}
    				if (theRBS) {
    					theRBS.FollowNellyAgain();
    					theRBS.EnableHorizontalMovement();
    				}
    			}
            }
        }
    }

    void UnCall() {
        calledBack = false;
    }
}
