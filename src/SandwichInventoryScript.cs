/// <summary>
/// Examining the sandwich queues two numbered text strings in order.
/// </summary>
public class SandwichInventoryScript : GeneralInventoryScript {

	public override void Examine() {
        QueueDisplayStringWithNumber(2545);
        QueueDisplayStringWithNumber(2546);
    }
}
