/*
 * Declares an ObjectInteractive with no members, so every behaviour comes from the base class.
 */
using UnityEngine;

public class WOSOrganScript : ObjectInteractive 
{
}
