/*
 * Shows a loading screen, waits LoadingTime, then loads the level stored in the persistent
 * object's currentLevel setting. At quality levels above 1 the wait is 2.5 seconds and the loading
 * text is hidden. Otherwise the wait keeps its default, and the text fades in over the first third
 * of the wait, holds, and fades out over the last third. In that case unused assets are freed
 * again at the one-third mark.
 */
using UnityEngine;

using System;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class LevelLoaderScript : MonoBehaviour {

	public float LoadingTime = 3.5f;

	int quality;

	public GameObject LoadingText;

	Text lTT;
	Outline lTTO;

	Color alpha;
	Color alphaO;
	Color initialColor;
	Color initialColorO;
	float timer;

	bool deactivateText;

	private void Awake()
	{
		quality = QualitySettings.GetQualityLevel();
		if(quality > 1)
		{
			LoadingTime = 2.5f;
			if(LoadingText)
				LoadingText.SetActive(false);
			deactivateText = true;
		}
		else
		{
			if(LoadingText)
			{
				LoadingText.SetActive(true);
				if(!lTT)
					lTT = LoadingText.GetComponent<Text>();
				if(lTT)
				{
					alpha = lTT.color;
					initialColor = lTT.color;
					
					alpha.a = 0.0f;
					lTT.color = alpha;
				}

				lTTO = LoadingText.GetComponent<Outline>();
				if(lTTO)
				{
					alphaO = lTTO.effectColor;
					initialColorO = lTTO.effectColor;
					
					alphaO.a = 0.0f;
					lTTO.effectColor = alphaO;
				}
			}
		}
	}

	void Start () {
		Resources.UnloadUnusedAssets();
		GC.Collect();
		Invoke("LoadLevel", LoadingTime);
		if(!deactivateText)
			Invoke("CleanAgain", LoadingTime/3.0f);
	}

	void Update()
	{
		if((deactivateText) || (!lTT)){
			return;
		}

		// With LoadingTime 3.5, the text fades in from 0 to about 1.17 s, holds until about 2.33
		// s, then fades out. Color.Lerp clamps t at 1, so the text stays transparent if the load
		// comes late.
		timer += Time.deltaTime;
		if(timer <= LoadingTime/3.0f){
			lTT.color = Color.Lerp(alpha, initialColor, timer/(LoadingTime/3.0f));
			if(lTTO != null)
				lTTO.effectColor = Color.Lerp(alphaO, initialColorO, timer/(LoadingTime/3.0f));
		}
		else if(timer >= (LoadingTime * 2.0f)/3.0f){
			
			lTT.color = Color.Lerp(initialColor, alpha, (timer - ((LoadingTime * 2.0f)/3.0f))/(LoadingTime/3.0f));
			if(lTTO != null)
				lTTO.effectColor = Color.Lerp(initialColorO, alphaO, (timer - ((LoadingTime * 2.0f)/3.0f))/(LoadingTime/3.0f));
		}
	}

	void CleanAgain()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	void LoadLevel()
	{
		GameObject perObj = GameObject.FindGameObjectWithTag("PersistentTag");

		if(perObj)
		{
			PersistentScript pers = perObj.GetComponent<PersistentScript>();
			if(pers)
			{
				int currentLevel = pers.GetSetting("currentLevel");
				PersistentScript.LoadTheLevel(currentLevel);
			}
		}
	}
}
