/*
 * Interactive object type that adds nothing to ObjectInteractive.
 */
using UnityEngine;

public class ThePickerScript : ObjectInteractive {
}
