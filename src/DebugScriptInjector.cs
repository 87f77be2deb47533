using UnityEngine;

public class DebugScriptInjector : MonoBehaviour 
{
	//not really used for anything substantial in game, initial sceneindex is always -1

	public bool GUITestMode;
	public GameObject GUITestSpeakTarget;
	public int initialSceneIndex;
	private bool initialSetup = false;
	public NCGUIOverlay OverlayTestTarget;
	public GameObject Immortalise;
	public GameObject DisableThis;

	void Start ()
	{
		if(DisableThis)
		{
			DisableThis.SetActive(false);
		}
		
		// initialSetup keeps the persistence and the level jump to a single run per instance.
		if(!initialSetup && !GUITestMode)
		{
			DontDestroyOnLoad(gameObject);
			if(Immortalise)
			{
				DontDestroyOnLoad(Immortalise);
			}
			
			initialSetup = true;
			
			// Only a non-negative index triggers the jump. It is reset to -1 first, so a later
			// Start will not load again.
			if(initialSceneIndex>-1)
			{
				int t = initialSceneIndex;
				initialSceneIndex = -1;
				//sceneIndex alone is replaced with a level idx into level order configuration list, so dev can dramatically change story path by changing a column in a config file
				NCPlayerPrefs.SetInt("levelToLoad", t);
				Application.LoadLevel("00 LoadingScene");
			}
		}
	}
	
	/// <summary>
	/// GUITestMode is a one-shot inspector trigger that clears itself, and it spawns
	/// OverlayTestTarget once.
	/// </summary>
	void Update ()
	{
		if(GUITestMode)
		{
			GUITestMode = false;
			if(GUITestSpeakTarget)
			{
				GUITestSpeakTarget = null;
			}
			if(OverlayTestTarget)
			{
				NCGUI.InstantiateOverlay(OverlayTestTarget);
				OverlayTestTarget = null;
			}
		}
	}
}
