/*
 * Handles a touch on a shell-game card. Only the first touch after shufflingFinished is set
 * counts: it sets tippedAlready, reports the card's slot to the WOSCardGameScript on MGBG through
 * Tipp, and turns the card face up.
 */
using UnityEngine;

public class WOSCardScript : ObjectInteractive 
{
	private Vector3 positionCard1 = new Vector3(-0.36f, -1.66f, -6.5f); 
	private Vector3 positionCard2 = new Vector3(1.95f, -1.66f,-6.5f);
	private Vector3 positionCard3 = new Vector3(4.26f, -1.66f, -6.5f);
	private Quaternion sideUp = Quaternion.Euler(0, 0, 90.0f);
	
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		theCalls.BlockTouchEvents();
		if(GetFlag("shufflingFinished") && !GetFlag("tippedAlready"))
		{	
			SetFlag("tippedAlready", true);
			GameObject dealer = theCalls.GameObjectFind("MGBG");
			if(dealer!=null)
			{
				WOSCardGameScript wosCGS = dealer.GetComponent<WOSCardGameScript>();
				if(wosCGS!=null)
				{
					float own = this.gameObject.transform.localPosition.x;
					// The slot is chosen by local x lying within 1.0 of a slot's x. For example, x
					// 2.1 falls in (0.95, 2.95) and gives Tipp(2); an x outside all three windows
					// calls no Tipp, though the card still turns.
					if(own>(positionCard1.x-1.0f) && own <(positionCard1.x+1.0f))
					{
						wosCGS.Tipp(1);
					}else if(own>(positionCard2.x-1.0f) && own <(positionCard2.x+1.0f))
					{
						wosCGS.Tipp(2);
					}else if(own>(positionCard3.x-1.0f) && own <(positionCard3.x+1.0f))
					{
						wosCGS.Tipp(3);
					}
				}
			}
			MoveObject mo = this.gameObject.GetComponent<MoveObject>();
			if(mo!=null)
			{
				CardPlayWalkSSound();
				mo.SetTargetRotation(sideUp, 1.0f);
				mo.Unsuspend();
			}
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
