/*
 * Touching hides Logbook1 and shows Logbook2. Before that, it calls Block on Logbook2, which makes
 * Logbook2 ignore touches for a while. Block here starts a 2-second cooldown that Update counts up
 * by frame time, and touches are ignored until it ends.
 */
using UnityEngine;

public class DockingBoardLogbook1Script : ObjectInteractive {
	bool blocked = false;
	float timer = 0;
	void Update()
	{
		if(blocked)
		{
			if( timer < 2.0f)
			{
				timer += Time.deltaTime;
			}
			else
			{
				timer = 0;
				blocked=false;
			}
		}
	}
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(!blocked)
		{
			MakeInvisible("Logbook1",true);
			// Logbook2 must be found by name and carry DockingBoardLogbook2Script, as neither
			// result is null-checked.
			theCalls.GameObjectFind("Logbook2").GetComponent<DockingBoardLogbook2Script>().Block();
			MakeVisible("Logbook2");
		}
	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName,string activeInventory){
	}

	public void Block()
	{
		blocked = true;
		timer = 0;
	}
}
