/// <summary>
/// Examining the pills queues three numbered text strings in order.
/// </summary>
public class PillsInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2522);
		QueueDisplayStringWithNumber(2523);
        QueueDisplayStringWithNumber(4998);
    }
}
