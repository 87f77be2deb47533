using UnityEngine;

/// <summary>
/// Empty subclass of ObjectInteractive, used as a type for inventory objects.
/// </summary>
public class InventoryScripts : ObjectInteractive {

}
