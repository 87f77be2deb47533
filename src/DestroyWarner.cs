/*
 * Writes a log line each time this component's object is destroyed.
 */
using UnityEngine;

public class DestroyWarner : MonoBehaviour 
{
	void OnDestroy()
	{
		Debug.Log("destroy");
	}

}
