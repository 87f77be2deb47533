/*
 * One draggable board of the docking puzzle. Update polls IsDragging each frame. When a drag
 * starts, every child renderer's sorting order rises by 15 so the board draws on top. When the
 * drag ends, the order drops back by 15, a click sound plays off touch platforms, and the
 * background DockingBoardBG runs Evaluate. Examine queues this board's description and a position
 * check.
 */
using UnityEngine;

public class  DockingBoardBoard1Script: ObjectInteractive 
{
    /// <summary>
    /// True from the first dragging frame until the first frame after release. It makes the +15 and
    /// the -15 each run once per drag, so the sorting orders return to their starting values.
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
    /// A touch has no action of its own here; the board reacts through the drag state polled in
    /// Update.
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
                // Renderers are fetched again if Start found none.
                if(children==null||children.Length==0)
                {
                    children = gameObject.GetComponentsInChildren<Renderer>();
                }
                foreach(Renderer r in children)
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
                    // Integer Random.Range excludes its upper bound, so the sound is one of
                    // boardsClickSound_1 to boardsClickSound_3.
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
                // The DockingBoardBG is found through the object named Background on the first
                // release and cached in bgs. If it is missing, the drop is not evaluated.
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
        // Mouseovers are turned off here; the background's CheckBoardPositionInClass ends by
        // queuing ActivateMouseovers, which turns them back on.
        theGui.DeactivateMouseovers();
        QueueDisplayStringWithNumber(4608);
        CheckBoardPosition(gameObject.transform.position);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) { }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) { }
}
