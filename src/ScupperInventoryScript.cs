/// <summary>
/// Examining this item queues two numbered text strings in order.
/// </summary>
public class ScupperInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2614);
        QueueDisplayStringWithNumber(2615);
    }
}
