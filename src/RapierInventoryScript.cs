/// <summary>
/// Examining this item queues a single numbered text string.
/// </summary>
public class RapierInventoryScript : GeneralInventoryScript {
	
	public override void Examine() {
		QueueDisplayStringWithNumber(2591);
	}
}
