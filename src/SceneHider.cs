/*
 * Keeps its GameObject alive across scene loads; its level-loaded handler does nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SceneHider : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	void OnLevelWasLoaded(Int32 level) {
	}
}
