/*
 * Runs the claw game's prize cycle. After another script sets prizesMoving, Update waits about 2.1
 * seconds between steps. On each step it queues an "Interact" animation on one or two prize
 * objects, then advances prizeToMove through ten steps and wraps back to zero. Nothing in the
 * cycle runs while monoFound is true.
 */
using UnityEngine;

public class ClawControllerScript : ObjectInteractive {
	private MoveObject clawMO;
	/// <summary>
	/// Accumulates frame time and is compared against timeBetweenObjects to decide when the next
	/// step fires.
	/// </summary>
	private float timer = 0.0f;
	private float timeBetweenObjects = 2.1f;
	public bool monoFound = false;
    public bool monoVisible = false;
    public bool baronVisible = false;
    public bool shipVisible = false;
    public bool bottleVisible = false;
    public bool lepVisible = false;
    public bool cootVisible = false;
    public bool prizesMoving = false;
    public bool blocked = false;
    public int column = 0;
    public int layer = 0;
    public int prizeToMove = 0;

    void Update () {
        if (!monoFound)
        {
            if (prizesMoving)
            {
                if (timer >= timeBetweenObjects)
                {
                    // Step 0 animates both Mono and Lep, and step 5 animates Lep alone. Steps 1 to
                    // 4 and 6 to 9 animate one prize each, so Bottle, Ship, Coot and Baron each
                    // move twice per ten-step cycle.
                    if (prizeToMove == 0)
                    {
                        QAnimForObjectName("Interact", "Mono");
                        QAnimForObjectName("Interact", "Lep");
                    }
                    else if (prizeToMove == 5)
                    {
                        QAnimForObjectName("Interact", "Lep");
                    }
                    else if (prizeToMove == 1 || prizeToMove == 6)
                    {
                        QAnimForObjectName("Interact", "Bottle");
                    }
                    else if (prizeToMove == 2 || prizeToMove == 7)
                    {
                        QAnimForObjectName("Interact", "Ship");
                    }
                    else if (prizeToMove == 3 || prizeToMove == 8)
                    {
                        QAnimForObjectName("Interact", "Coot");
                    }
                    else if (prizeToMove == 4 || prizeToMove == 9)
                    {
                        QAnimForObjectName("Interact", "Baron");
                    }

                    prizeToMove++;
                    // After step 9 (Baron), the counter returns to 0, so the next step moves Mono
                    // and Lep again.
                    if (prizeToMove > 9)
                        prizeToMove = 0;

                    // Resetting to zero discards any overshoot beyond 2.1 seconds, so the gap
                    // between steps is never shorter than that.
                    timer = 0.0f;
                }
                // The time is added after the check, so the first step fires once the accumulated
                // frame time reaches timeBetweenObjects.
                timer += Time.deltaTime;
            }
        }
	}
}
