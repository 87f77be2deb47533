/*
 * Leaves the claw game when touched. It hides the game through the ClawActivateScript on the
 * "Activate" object, hides itself at once, then queues a short wait, the protagonist's remarks and
 * Chica's turn downward.
 */
using UnityEngine;

public class TOLBackButton : ObjectInteractive
{
	public override void Touched (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		GameObject a = GameObject.Find("Activate");
		a.GetComponent<ClawActivateScript>().HideGame();

		MakeInvisible("Go Back", true);
		QWait(1.0f);
		QueueDisplayStringWithNumber(4050);
		QAnimForProtagonist("LeftUpward");
		QueueDisplayRandom(4051, 4052);
		QAnimForObjectName("Downward", "Chica");
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
	
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
