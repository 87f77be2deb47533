/// <summary>
/// Examining the plank queues three numbered text strings in order.
/// </summary>
public class PlankInventoryScript : GeneralInventoryScript {

	public override void Examine() {
            QueueDisplayStringWithNumber(2505);
            QueueDisplayStringWithNumber(2506);
            QueueDisplayStringWithNumber(2507);
    }
}
