/// <summary>
/// Moves Nelly between decks and keeps the exit vector matched to her deck. Interact sends her up
/// when she is below y = 0 and down when she is above 0.5; between those heights nothing happens.
/// Update caches the mover and writes ExitVector only when pointingUpward shows her deck has
/// changed.
/// </summary>
public class QuartermasterStairsScript : ObjectInteractive
{
	private	MoveObject	nellyMO = null;
	
	private UnityEngine.Vector3	evu = new UnityEngine.Vector3(0f, 0f, 320f);
	private UnityEngine.Vector3	evd =	new UnityEngine.Vector3(-1f, 0f, 140f);
	
	/// <summary>
	/// Starts true, so while Nelly stays below nothing is assigned until she has been upstairs
	/// once.
	/// </summary>
	private bool		pointingUpward = true;
		
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3557,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveObject nmo = theCalls.GetNellyMover();
		if(nmo != null)
		{
			if(nmo.GetPosition().y < 0f)
				MoveNellyToPosition(new UnityEngine.Vector3(7.425416f, 2.5022f, 21.90f), true);
			else
				if(nmo.GetPosition().y > 0.5f)
					MoveNellyToPosition(new UnityEngine.Vector3(5.134724f, -4.650916f, 21.90f), true);
		}
	}
	
	public	void	Update()
	{
		if(nellyMO == null)
			nellyMO = theCalls.GetNellyMover();
		
		if(nellyMO != null)	
			if(nellyMO.GetPosition().y < 0f)
			{
				if(pointingUpward == false)
				{
					pointingUpward = true;
					ExitVector = evu;
				}
			}
			else
			{
				if(pointingUpward == true)
				{
					pointingUpward = false;
					ExitVector = evd;
				}
			}
	}
}
