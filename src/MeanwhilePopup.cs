/*
 * Counts down a visible time each frame, then starts a background step chosen by the saved
 * "cutscene" value, fades the background image out and finally asks the GUI to trash its overlay.
 * A hint object found at wake is hidden, shown once the button timer runs out and hidden again on
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeanwhilePopup : MonoBehaviour
{
	private GameObject fts;
	/// <summary>
	/// Seconds before the hint object is shown.
	/// </summary>
	private float buttonTimer = 1.5f;

	private float goalAlpha;    
        private float timeForShowUp = .5f;
        private float currentTime;
        private float currentAlpha;
        private float startAlpha;

	public float visibleTime = 4.5f;
	private bool appear;
	private bool disappear;
	
	private Image i;
	private Color32 c;

        public void Awake()
        {
		GameObject bg = GameObject.Find("BgTrans");
		if (!bg)
			bg = GameObject.Find("Bg");
		if (bg)
		{		
			i = bg.GetComponent<Image>();
			if (i)
			{
				c = i.color;
				goalAlpha = c.a;	
				currentAlpha = goalAlpha;
				// goalAlpha holds the image's byte alpha (0 to 255), so casting back leaves the
				// colour unchanged.
				c.a = (byte)currentAlpha;
				i.color = c;
				currentTime = 0f;  
			}
		}
		fts = GameObject.Find("HintText");
		if (fts) fts.SetActive(false);
        }

	public void Update()
	{
		float dt = Time.deltaTime;
		buttonTimer -= dt;
		if (!disappear && fts && (buttonTimer < 0 && !fts.activeSelf)) fts.SetActive(true);

		currentTime += dt;
        	if (appear)
	        {
	        	if(timeForShowUp > 0 && i && currentTime <= timeForShowUp)
		        {
	        	        currentAlpha = Mathf.Lerp((float)startAlpha, (float)goalAlpha, currentTime/timeForShowUp );
	                	c.a = (byte)currentAlpha;
		                i.color = c;
		        }
	        	else if (currentTime >= timeForShowUp)
	        	{
	        		appear = false;
			}
		}

	       	// Visible time only counts down while no fade runs; reaching zero calls ClosePopup
	       	// once, since that sets disappear.
	       	if (!appear && !disappear)
		{
			visibleTime -= dt;
			if (visibleTime <= 0f) ClosePopup();
		}

		if (disappear)
		{
        		if(timeForShowUp > 0 && i && currentTime <= timeForShowUp)
	        	{
	                	// With startAlpha at 0 and goalAlpha 200, at 0.25 s of 0.5 s the lerp
	                	// gives 100, so alpha is 100, falling to 0 at the end.
	                	currentAlpha = goalAlpha - Mathf.Lerp((float)startAlpha, (float)goalAlpha, currentTime/timeForShowUp );
		                c.a = (byte)currentAlpha;
		                i.color = c;
		        }
		        else if(currentTime >= timeForShowUp)
		        {
		        	FinalClosePopup();
	        	}
		}
	}


	public void ClosePopup()
	{
		int cutscene = NCPlayerPrefs.GetInt("cutscene", 0);

		// Values 3, 4 and above 6 call nothing on the background, but the fade still starts.
		if (cutscene <= 2) 
		{
			GameObject bgone = GameObject.Find("Background");
			if(bgone)
			{
				HeartlessBG bgtwo = bgone.GetComponent<HeartlessBG>();
				if (bgtwo) bgtwo.ShowVideo2();
			}
		}
		else if (cutscene == 5) 
		{
			GameObject bgone = GameObject.Find("Background");
			if(bgone)
			{
				HeartlessBG bgtwo = bgone.GetComponent<HeartlessBG>();
				if (bgtwo) bgtwo.Cutscene5();
			}
		}
		else if (cutscene == 6) 
		{
			GameObject bgone = GameObject.Find("Background");
			if(bgone)
			{
				HeartlessBG bgtwo = bgone.GetComponent<HeartlessBG>();
				if (bgtwo) bgtwo.Cutscene6();
			}
		}
		appear = false;
		disappear = true;
		// Restarts the fade clock that Update measures against timeForShowUp.
		currentTime = 0f;

		if(fts) fts.SetActive(false);
	}

public void FinalClosePopup()
{
 	// Falls back to the instantiated clone's name.
 	GameObject gui = GameObject.Find("NCootalotGUI");
 	if(!gui)
 		gui = GameObject.Find("NCootalotGUI(Clone)");
		if(gui)
    		{
        		NCGUI level = gui.GetComponent<NCGUI>();
        		if(level)
        			level.TrashOverlay();
		}
}
}
