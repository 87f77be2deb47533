/*
 * Examine always queues string 2580, and queues 2581 as well once magazineDoctored is set. Using
 * the Sticker sets that flag, removes the Sticker, renames Magazine to Doctored Magazine and plays
 * tape_stick. Using it a second time does nothing. Any other item queues 2537.
 */
using UnityEngine;

public class MagazineInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{	
		QueueDisplayStringWithNumber(2580);
		if (GetFlag("magazineDoctored"))
		{
			QueueDisplayStringWithNumber(2581);
		}
	}
	
	public override void InteractInventory(string activeInventory)
	{
		if (activeInventory.Equals("Sticker")) 
		{
			if (!GetFlag("magazineDoctored"))
			{
				SetFlag("magazineDoctored", true);
				ObjectInteractive.theCalls.RemoveFromInventory("Sticker");
				ObjectInteractive.theCalls.ChangeNameOfObjectInInventory("Magazine", "Doctored Magazine");
				ObjectInteractive.theCalls.DoSound("tape_stick");
			}
		}
		else 
		{
			QueueDisplayStringWithNumber(2537);
		}
	}
}
