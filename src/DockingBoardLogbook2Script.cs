/*
 * The second log book page. Start sets knowsBaronDest. Touching hides this page, blocks Logbook3
 * and then shows it. Block gives a 1-second cooldown, during which Update advances the timer and
 * touches do nothing.
 */
using UnityEngine;

public class DockingBoardLogbook2Script : ObjectInteractive {
	bool blocked = false;
	float timer = 0;
	void Update()
	{
		if(blocked)
		{
			if( timer < 1.0f)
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
	void Start()
	{
		SetFlag("knowsBaronDest",true);
	}
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(!blocked)
		{
			MakeInvisible("Logbook2",true);
			// GameObject.Find only returns active objects, so Logbook3 must be active when this
			// page is touched, or the chained GetComponent call fails.
			GameObject.Find("Logbook3").GetComponent<DockingBoardLogbook3Script>().Block();
			MakeVisible("Logbook3");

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
