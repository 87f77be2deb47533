/*
 * The last log book page. Touching it, when not blocked, hides it and updates the lights. Block
 * starts a 1-second cooldown that Update counts out by frame time.
 */
using UnityEngine;

public class DockingBoardLogbook3Script : ObjectInteractive {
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
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		if(!blocked)
		{
			MakeInvisible("Logbook3",true);
			// The object tagged LightTag is used without a null check, but a missing LightScript
			// on it just skips the light change. SetLightIntensity is called before Unsuspend.
			LightScript theLights = GameObject.FindGameObjectWithTag("LightTag").GetComponent<LightScript>();
			if(theLights!=null)
			{
				theLights.SetLightIntensity(.5f,2f);
				theLights.Unsuspend();
			}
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
