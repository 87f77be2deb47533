/*
 * On start, destroys the optional targets. It then replaces itself with one instance of toSpawn,
 * unless NoSpawnIfAlreadyGUI is set and the GUI system is already active. When toSpawn is unset,
 * the spawner object stays in the scene.
 */
using UnityEngine;

public class PrefabSpawner : MonoBehaviour {

	public GameObject toSpawn;
	public bool NoSpawnIfAlreadyGUI;
	public GameObject RemovePersistCheck;
	public GameObject DestroyImmediatly;

	// Use this for initialization
	void Start () {
		if (DestroyImmediatly) {
			DestroyImmediate (DestroyImmediatly);
		}
		if (RemovePersistCheck && PersistentScript.AlreadyExists ()) {
			DestroyImmediate (RemovePersistCheck);
		}
		if (NoSpawnIfAlreadyGUI && NCGUI.SystemActive ()) {
			Destroy (this.gameObject);
			return;
		}

		if (toSpawn) {
			Instantiate (toSpawn);
			Destroy (gameObject);
		}
	}
}
