/// <summary>
/// Examining the shilling queues a single numbered text string.
/// </summary>
public class ShillingInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2524);
	}
}
