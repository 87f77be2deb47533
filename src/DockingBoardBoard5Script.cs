/*
 * Handles a draggable board piece. While it is dragged, its child renderers are raised 15
 * sorting-order steps. On the first frame after dragging stops, they are lowered by the same 15, a
 * click sound plays on non-touch platforms, and the scene's DockingBoardBG is asked to Evaluate.
 * The activeBoard flag makes the raise and the lower each run once per drag, so the offsets stay
 * balanced. Examine shows text 4610 and checks the board's current position.
 */
using UnityEngine;

public class DockingBoardBoard5Script : ObjectInteractive {
	bool activeBoard = false;
	Renderer[] children;
	bool TouchPlatform;
	GameObject bg;
	DockingBoardBG bgs;

	private void Start() {
		TouchPlatform = PersistentScript.TouchPlatform;
		children = gameObject.GetComponentsInChildren<Renderer>();
	}
	// Update is called once per frame
	public void Update ()
	{
		if (IsDragging())
		{
			if (!activeBoard)
			{
				if (children == null || children.Length == 0)
				{
					children = gameObject.GetComponentsInChildren<Renderer>();
				}
				foreach (Renderer theChild in children)
				{
					theChild.sortingOrder +=15;
				}
				activeBoard=true;
			}
		}
		else if (activeBoard)
		{
			activeBoard=false;
			if (!TouchPlatform)
			{
				// The int overload of Random.Range excludes its upper bound, so this picks
				// boardsClickSound_1, _2 or _3.
				int whichSound = (int)UnityEngine.Random.Range(1,4);
				if( whichSound == 4)
				{
					whichSound=3;
				}
				DoSound("boardsClickSound_" + whichSound);
			}
			//put it back in the layers
			if (children == null || children.Length == 0)
			{
				children = gameObject.GetComponentsInChildren<Renderer>();
			}
			foreach (Renderer theChild in children)
			{
				theChild.sortingOrder -=15;
			}
			// The object named Background and its DockingBoardBG are looked up on the first drop
			// and cached in bg and bgs for later drops. If either is missing, that drop skips the
			// evaluation.
			if(bgs!=null)
			{
				bgs.Evaluate();
			}
			else
			{
				if(bg==null)
				{
					bg = theCalls.GameObjectFind("Background");
				}
				if(bg)
				{
					bgs = bg.GetComponent<DockingBoardBG>();
					if(bgs)
					{
						bgs.Evaluate();
					}
				}
			}
		}
	}
	
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName) {
	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		theGui.DeactivateMouseovers();
		QueueDisplayStringWithNumber(4610);
		CheckBoardPosition(this.gameObject.transform.position);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
	}
}
