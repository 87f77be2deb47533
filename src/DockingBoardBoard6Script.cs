/*
 * Makes a board piece draggable. Each drag raises its child renderers 15 sorting-order steps once.
 * When the drag ends, they are lowered by 15 again, a click sound plays unless on a touch
 * platform, and the Background object's DockingBoardBG re-evaluates the layout. Examine shows text
 * 4606 and passes the board's position to CheckBoardPosition.
 */
using UnityEngine;

//a script attached to the sitting around the table board
public class DockingBoardBoard6Script : ObjectInteractive {
	bool activeBoard = false;
	Renderer[] children;
	bool TouchPlatform;
	GameObject bg;
	DockingBoardBG bgs;

	private void Start() {
		TouchPlatform = PersistentScript.TouchPlatform;
		children = gameObject.GetComponentsInChildren<Renderer>();
	}
	
	
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName) {
	}

	// Update is called once per frame
	public void Update ()
	{
		if (IsDragging())
		{
			// activeBoard stays true for the whole drag, so the +15 is applied only on the first
			// dragging frame and the matching -15 only on the first frame after release.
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
				// With integer arguments, the result is 1, 2 or 3, never 4.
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
			// The first release finds Background by name and caches both the object and its
			// DockingBoardBG. If no such component exists, no evaluation happens, and the lookup
			// is retried on the next release.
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
	
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		theGui.DeactivateMouseovers();
		QueueDisplayStringWithNumber(4606);
		CheckBoardPosition(this.gameObject.transform.position);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
	}
}
