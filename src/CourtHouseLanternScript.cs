/*
 * Declares the lantern object, with no behaviour beyond what ObjectInteractive provides.
 */
using UnityEngine;

public class CourtHouseLanternScript : ObjectInteractive
{
}
