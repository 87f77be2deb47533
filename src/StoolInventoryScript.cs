/// <summary>
/// Adds no overrides, so the item keeps the base inventory behaviour.
/// </summary>
public class StoolInventoryScript : GeneralInventoryScript {
	
}
