/// <summary>
/// Examining Melly queues three lines. Interacting first refreshes the scope flags and the game
/// flag, then walks Nelly over and opens dMelly_root when she can reach Melly. In a two-storey
/// layout she must be below y = 0; otherwise one line plays instead.
/// </summary>
public class QuartermasterMellyScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2779,0.0F);
		QueueDisplayStringWithNumber(2780,0.0F);
		QueueDisplayStringWithNumber(2781,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{	
		// Runs before the dialogue is queued, so its conditions read the current scope state.
		SetScopeFlags();
		
		// setGameMelly only turns gameMelly on; it is not cleared here.
		if(GetFlag("setGameMelly"))
			SetFlag("gameMelly", true);
		
		
		MoveObject nmo = GetNellyMover();
		// With two storeys and a null mover, the else branch is taken and still walks Nelly over.
		if(theAppInfos.twoStoreysInQM && nmo != null)
		{
			if(nmo.GetPosition().y < 0f)
			{
				MoveNellyToPosition(new UnityEngine.Vector3(-2.82f,-4.86f,21.50f), true);
				QueueAnimationForProtagonist("LeftDownward");
				QueueDoDialogue("dMelly_root");
			}
			else
			{
				QueueDisplayStringWithNumber(2782,0.0F);
			}
		}
		else
		{
			MoveNellyToPosition(new UnityEngine.Vector3(-2.82f,-4.86f,21.50f), true);
			QueueAnimationForProtagonist("LeftDownward");
			QueueDoDialogue("dMelly_root");
		}
	}
	
	/// <summary>
	/// Copies the scope string into four flags, one per known value, with at most one of them true;
	/// an unknown value leaves all four false.
	/// </summary>
	private void SetScopeFlags()
	{
		string st = GetSettingsString("scope");
		if(st.Equals("Lens"))
			SetFlag("lensScope", true);
		else
			SetFlag("lensScope", false);
		
		if(st.Equals("Empty"))
			SetFlag("emptyScope", true);
		else
			SetFlag("emptyScope", false);
		
		if(st.Equals("Tug"))
			SetFlag("tugScope", true);
		else
			SetFlag("tugScope", false);
		
		if(st.Equals("Dreadnought"))
			SetFlag("dreadnoughtScope", true);
		else
			SetFlag("dreadnoughtScope", false);
	}
	
	public override void InteractSebastian(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4671,0.0F);
		QueueDisplayStringWithNumber(4672,0.0F);
		
		// Clears the item Sebastian was holding after his two lines are queued.
		ResetActiveItemInInventory();
	}
}
