/// <summary>
/// Interacting starts the amputation game with Melly. It blocks touch, clears vanZandtDistracted,
/// records Melly as AmpPlayer, sets Melly idle and the GUI mode to Nothing, then walks Nelly to her
/// spot and queues a load of level 38. QuartermasterBG.Start checks for a return from room 38.
/// </summary>
public class QuartermasterAmputationScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4987,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		theCalls.BlockTouchEvents();
		
		theCalls.SetFlag("vanZandtDistracted", false);
		
		theCalls.SetSettingsString("AmpPlayer", "Melly");
		
		// Guarded by amp7disabled, so dialogue entry 7 is swapped for entry 8 on the first
		// interaction only.
		if(!theCalls.GetFlag("amp7disabled"))
		{
			theCalls.EnableNumberInDialogue("dMelly_root", 8);
			theCalls.DisableNumberInDialogue("dMelly_root", 7);
			theCalls.SetFlag("amp7disabled", true);
		}
		
		theCalls.DoAnimationForObject("Idle", "Melly");
		
		theGui.SetActiveMode(Gui.activeMode.Nothing);
	
		MoveNellyToPosition(new UnityEngine.Vector3(-2.82f,-4.86f,21.50f), true);
		QueueAnimationForProtagonist("LeftDownward");
		theCalls.QueueLevelLoad(38);
	}

}
