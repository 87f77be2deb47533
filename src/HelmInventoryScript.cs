using UnityEngine;

/// <summary>
/// Examine plays an animation between its two description lines.
/// </summary>
public class HelmInventoryScript : GeneralInventoryScript
{
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(5095);
		QueueAnimationForProtagonist("Downward");//start animation between displaystrings
		QueueWait(0.3f);// wait for the animation to finish
		QueueDisplayStringWithNumber(2625);

	}
}
