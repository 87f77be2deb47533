using UnityEngine;

/// <summary>
/// Has no overrides; all behaviour comes from GeneralInventoryScript.
/// </summary>
public class MagazineStickerInventoryScript : GeneralInventoryScript 
{
	// DO NOT delete or add anything here
}
