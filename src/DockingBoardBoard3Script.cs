/*
 * A third draggable board of the docking puzzle. Update watches IsDragging. When a drag begins,
 * all child renderers move 15 sorting steps forward so the board shows above the rest. When it
 * ends, they move 15 back, a random click sound plays on non-touch platforms, and DockingBoardBG
 * on the Background object runs Evaluate. Examine queues this board's string and a position check.
 */
using UnityEngine;

public class DockingBoardBoard3Script : ObjectInteractive {
    /// <summary>
    /// Holds whether the board was being dragged last time Update saw it. This makes the +15 and
    /// -15 each run once per drag, so the sorting orders return to where they were.
    /// </summary>
    bool activeBoard;
    Renderer[] children;

    bool TouchPlatform;
    GameObject bg;
    DockingBoardBG bgs;

    void Start()
    {
        TouchPlatform = PersistentScript.TouchPlatform;
        children = gameObject.GetComponentsInChildren<Renderer>();
    }
	
    /// <summary>
    /// A touch does nothing here; the board's behaviour comes from the drag polling in Update.
    /// </summary>
    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        
    }
    public void Update()
    {
        if (IsDragging())
        {
            if (!activeBoard)
            {
                // If Start's lookup returned no renderers, they are fetched again here.
                if (children == null || children.Length == 0)
                {
                    children = gameObject.GetComponentsInChildren<Renderer>();
                }
                foreach (Renderer r in children)
                {
                    r.sortingOrder = r.sortingOrder + 15;
                }
                activeBoard = true;
            }
        }
        else
        {
            if (activeBoard)
            {
                activeBoard = false;
                if (!TouchPlatform)
                {
                    // Integer Random.Range excludes the upper bound, so the result is 1, 2 or 3
                    // and picks the matching boardsClickSound.
                    int r = Random.Range(1, 4);
                    if (r == 4)
                    {
                        r = 3;
                    }
                    DoSound("boardsClickSound_" + r);
                }
                if (children == null || children.Length == 0)
                {
                    children = gameObject.GetComponentsInChildren<Renderer>();
                }
                foreach (Renderer r in children)
                {
                    r.sortingOrder = r.sortingOrder - 15;
                }
                // The DockingBoardBG is found once through the object named Background and cached
                // in bgs. If it cannot be found, the drop goes unevaluated.
                if (bgs != null)
                {
                    bgs.Evaluate();
                }
                else
                {
                    if (bg == null)
                    {
                        bg = theCalls.GameObjectFind("Background");
                    }
                    if (bg)
                    {
                        bgs = bg.GetComponent<DockingBoardBG>();
                        if (bgs)
                        {
                            bgs.Evaluate();
                        }
                    }
                }
            }
            
        }
    }

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // Turns mouseovers off; the background's CheckBoardPositionInClass ends by queuing
        // ActivateMouseovers, which turns them back on.
        theGui.DeactivateMouseovers();
        QueueDisplayStringWithNumber(4607);
        CheckBoardPosition(gameObject.transform.position);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) { }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) { }
}
