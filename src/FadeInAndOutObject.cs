/*
 * Fades this object's CanvasGroup in over TimeToFadeIn, holds it opaque for TimeToStay, then fades
 * it out over TimeToDisappear; a CanvasGroup must be present.
 */
using UnityEngine;

public class FadeInAndOutObject : MonoBehaviour 
{
	public float TimeToFadeIn;
	public float TimeToStay;
	public float TimeToDisappear;
	
	private float timer;
	private CanvasGroup cg;
	
	void Start () 
	{
		cg = gameObject.GetComponent<CanvasGroup>();
		
		timer = 0;
		cg.alpha = 0;
	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		
		if(timer<TimeToFadeIn)
		{
			cg.alpha = timer/TimeToFadeIn;
		}else
		if(timer-TimeToFadeIn>=TimeToStay)
		{
			if(timer-TimeToFadeIn-TimeToStay<TimeToDisappear)
			{
				cg.alpha = 1f-(timer-TimeToFadeIn-TimeToStay)/TimeToDisappear;
			}
		}else
		{
			cg.alpha = 1f;
		}
	}

}
