/*
 * Hides the children of the NCootalotGUI object while an intro sequence plays and restores them
 * afterwards. StreamAndSpawnSequence creates one handler object at a time, kept in the static
 * currentlyActive, and starts an optional fade of the Blackout2 sprite. Each frame the handler
 * steps through Init, Loading, Displaying and Restoring: Loading records and hides the children,
 * Displaying waits until ClearSequence is called or the IntroSequence object is missing or
 * inactive, and Restoring puts back each recorded active state and destroys the handler.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SequenceManager : MonoBehaviour {
	public string Target = string.Empty;
	/// <summary>
	/// Each hidden child mapped to its activeSelf before hiding; Restore applies the values and
	/// empties it.
	/// </summary>
	Dictionary<GameObject, bool> ActivityRestorationState = new Dictionary<GameObject, bool>();

	/// <summary>
	/// Fade state is static and set by StreamAndSpawnSequence, but only a live handler's Update
	/// advances it.
	/// </summary>
	static SpriteRenderer r = null;
	static float startTime = 0;
	static bool doFade = false;
	static bool bClear = false;

	enum StateProcess{Init=0, Loading, Displaying, Restoring};
	StateProcess state = StateProcess.Init;

	ResourceRequest loading = null;
	UnityEngine.Object loaded = null;

	GameObject current = null;
	float prepTime = 0;

	static SequenceManager currentlyActive = null;
	static internal void StreamAndSpawnSequence(string o, bool fading = true) {
		if (currentlyActive != null) return; // Don't spawn another one 'til the last done, we can override this by clearing if we want

		GameObject sh = new GameObject("SequenceHandlerFor:"+o);
		currentlyActive = sh.AddComponent<SequenceManager>();
		currentlyActive.Target = o;
		bClear = false;

		GameObject fadeout = GameObject.Find("Blackout2");
		if(fadeout)
		{
			r = fadeout.GetComponent<SpriteRenderer>();
			if(r)
			{
				// The sprite starts fully opaque; with fading off it is hidden at once instead.
				r.color = new Color(1.0f,1.0f,1.0f,1.0f);
				
				if(fading)
				{
					doFade = true;
				}
				else
				{
					r.enabled = false;
				}
			}
		}
		
		startTime = Time.time;
		
		if(PersistentScript.TouchPlatform)
		{
			NCConsoleInputModule.ClearPointerMess();
		}
	}

	static internal void ClearSequence() {
		bClear = true;
	}

	public static string CurrentTarget 
	{
		get
		{
			if(currentlyActive != null)
			{
				return currentlyActive.Target;
			}
			else
			{
				return string.Empty;
			}
		}
	}

	public GameObject GetNCGUIObject()
	{
		foreach(GameObject go in ActivityRestorationState.Keys)
		{
			if(go.name.Contains("CootalotGUI"))
			{
				return go;
			}
		}
		
		return null;
	}
	
	public GameObject GetSubs()
	{
		foreach(GameObject go in ActivityRestorationState.Keys)
		{
			if(go.name.Contains("SUBTITLES") && !go.name.Contains("poken"))
			{
				return go;
			}
		}
		
		return null;
	}

	void Update () {
		if(r && doFade) //FadeIn - Out a sprite
		{
			if(Time.time - startTime < 1.0f)
			{
				// Alpha reaches 0 at 0.6 s because SmoothStep clamps its input, e.g. at 0.3 s lerp
				// is 0.5 and alpha 0.5; the sprite is disabled once 1 s has passed.
				float lerp = (Time.time - startTime) / 0.6f;
				r.color = new Color(1.0f,1.0f,1.0f,Mathf.SmoothStep(1.0f, 0.0f, lerp));
			}
			else
			{
				r.enabled = false;
				doFade = false;
			}
		}
		
		if (Target.Length < 1) return; // No target specified, don't process

		switch (state) {
			case StateProcess.Init:
				// Init stuff if any, advance to loading state
				state += 1;
				break;
			case StateProcess.Loading:
				current = GameObject.Find("IntroSequence");

				Clear();
				prepTime = 0;
				
				// Advance to displaying state
				state += 1;
				break;
			case StateProcess.Displaying:
				// Any of the three conditions moves to Restoring, which runs on the next frame.
				if(bClear == true)
				{
					state = StateProcess.Restoring;
					bClear = false;
				}
				else if(!current == true)
				{
					state = StateProcess.Restoring;
				}
				else if(current.activeSelf == false)
				{
					state = StateProcess.Restoring;
				}
				break;
			default:
				Restore();
				if (currentlyActive == this) currentlyActive = null;
				Destroy(gameObject);
				break;
		}
	}

	public void OnDestroy () {
	}

	void Clear () {
		GameObject nc = GameObject.Find("NCootalotGUI");

		List<GameObject> all = new List<GameObject>();

		foreach(Transform t in nc.transform){
			all.Add(t.gameObject);
		}

		ActivityRestorationState.Clear();
		foreach (GameObject go in all) {
			// Skips this handler, null entries, background, light and persistent tags, and names
			// containing NCootalotGUI or Event, so those keep their current state.
			if (go != gameObject && go != null && !go.CompareTag("BackgroundTag") && !go.CompareTag("LightTag") && !go.CompareTag("PersistentTag") && go.name.IndexOf("NCootalotGUI") == -1 && go.name.IndexOf("Event") == -1) {
				bool curr = go.activeSelf; // activeInHierarchy does not work, was true as a parent of the container was active

				ActivityRestorationState.Add(go, curr);
				if (curr) go.SetActive(false);
			}
		}
	}

	void Restore() {
		foreach (GameObject go in ActivityRestorationState.Keys) {
			if ( go != gameObject && go != null) go.SetActive(ActivityRestorationState[go]);
		}
		ActivityRestorationState.Clear();
	}

	/// <summary>
	/// Restores and destroys the handler at once instead of waiting for its state machine.
	/// </summary>
	static internal void TidyUpRightNow() {
		if (currentlyActive) {
			currentlyActive.Restore();
			Destroy(currentlyActive.gameObject);
		}
	}
}
