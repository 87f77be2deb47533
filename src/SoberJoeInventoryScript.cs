/// <summary>
/// Examining this item queues two numbered text strings in order.
/// </summary>
public class SoberJoeInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2561);
		QueueDisplayStringWithNumber(2562);
	}
}
