/*
 * Waits LoadingTime and then loads level 0: 2 seconds when the quality level is above 1, 3.5
 * seconds otherwise. It unloads unused assets and collects garbage at start, and again after a
 * third of the wait.
 */
using UnityEngine;

using System;

using UnityEngine.SceneManagement;

public class IntroLoaderScript : MonoBehaviour {

	public float LoadingTime = 3.5f;

	int quality;

	private void Awake()
	{
		quality = QualitySettings.GetQualityLevel();
		if(quality > 1)
			LoadingTime = 2.0f;
	}

	void Start () {
		Resources.UnloadUnusedAssets();
		GC.Collect();
		Invoke("LoadLevel", LoadingTime);
		Invoke("CleanAgain", LoadingTime/3.0f);
	}

	void CleanAgain()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	void LoadLevel()
	{
		PersistentScript.LoadTheLevel(0);
	}
}
