/*
 * Handles the two answers to a new-game overwrite warning. NewGame closes the warning and starts
 * the title and intro animator, and NoNewGame reloads level 0. Both set the time scale back to 1.
 */
using UnityEngine;

public class OverwriteWarningNewGame : MonoBehaviour {

	public GameObject title;

	public void NewGame(){
		gameObject.SetActive(false);
		Cursor.visible = false;
		Time.timeScale = 1.0f;
		if(title){
			title.SetActive(true);
		}
		GameObject appIcon = GameObject.Find("IntroSequence");
		if(appIcon){
			appIcon.GetComponent<Animator>().enabled = true;
		}
	}

	public void NoNewGame(){
		Time.timeScale = 1.0f;
		LoadingSceneScript.ResetScene();
		PersistentScript.LoadTheLevel(0);
	}
}
