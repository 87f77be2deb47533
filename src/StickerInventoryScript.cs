/// <summary>
/// Examining the sticker queues one string; combining it with the Magazine turns that into the
/// Doctored Magazine.
/// </summary>
public class StickerInventoryScript : GeneralInventoryScript {

	public override void Examine() {
		QueueDisplayStringWithNumber(2579);
	}

	public override void InteractInventory(string activeInventory) {
		if (activeInventory.Equals("Magazine")) {
			// The magazineDoctored flag lets the swap happen once. A repeat does nothing and does
			// not reach the base class.
			if (!GetFlag("magazineDoctored")) {
				SetFlag("magazineDoctored", true);
				ObjectInteractive.theCalls.QueueRemoveFromInventory("Sticker");
				ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Magazine", "Doctored Magazine");
				ObjectInteractive.theCalls.DoSound("tape_stick");
			}
		}
		else {
			base.InteractInventory(activeInventory);
		}
	}
}
