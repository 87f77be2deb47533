/// <summary>
/// Examine turns Nelly to the door and queues one line. Interact walks her to the doorway, faces
/// her upward and queues a load of level 11.
/// </summary>
public class QuartermasterDoorScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3647,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new UnityEngine.Vector3(3.29f,-3.017574f,21.99f));
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(11);
	}
}
