/*
 * Exposes an array of objects listed as possible connections.
 */
using UnityEngine;

public class ControllerPointScript : MonoBehaviour
{
	
	public GameObject[] possibleConnections;
	
}
