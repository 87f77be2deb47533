/*
 * Interactive object with no overrides; it declares only an empty constructor.
 */
using UnityEngine;

public class VCShaftOfGoldScript : ObjectInteractive {
 
    
	public VCShaftOfGoldScript() {
    }
    
}
