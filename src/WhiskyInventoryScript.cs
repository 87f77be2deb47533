/// <summary>
/// Examining the whisky queues two numbered text strings in order.
/// </summary>
public class WhiskyInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2567);
        QueueDisplayStringWithNumber(2568);
    }
}
