/*
 * Hides this object at start whenever PersistentScript reports a mobile platform.
 */
using UnityEngine;

public class DeactivateOnMobile : MonoBehaviour {
	
	void Start () {
		bool MobilePlatform = PersistentScript.MobilePlatform;
		if(MobilePlatform)
		{
			gameObject.SetActive(false);
		}
	}
}
