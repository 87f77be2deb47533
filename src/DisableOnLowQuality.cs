using UnityEngine;

public class DisableOnLowQuality : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		if(gameObject.activeSelf)
		{//awake is called every time the game object is re-enabled, so check if its enabled before deactivating
			// This acts only while the object is active itself, and deactivating it here stops
			// later Awake calls.
			if(PersistentScript.LowQualityDevice)
			{
				gameObject.SetActive(false);
			}
		}
	}

}
