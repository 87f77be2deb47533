/*
 * On screens whose aspect ratio is within 0.05 of 16:10, moves this object down by 5% of screen
 * height (up when upward is set), or, with usePivot, sets its pivot y to 0.59.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InterfaceMoverScript : MonoBehaviour 
{
	private const float sixteenByTen = 1.6f;
	public bool usePivot;
	public bool upward;
	
	void Start () 
	{
		float h = Screen.height;
		
		// For example, 1920×1200 gives exactly 1.6 and matches, while 1920×1080 gives about 1.78
		// and is left alone.
		if(Math.Abs(Screen.width/h - sixteenByTen) < 0.05f)
		{
			if(!usePivot)
			{
				// For a 1200-pixel-high screen this is 60.
				float displaced = 0.05f * h;
				
				if(!upward)
				{
					gameObject.transform.position = gameObject.transform.position - new Vector3(0,displaced,0);
				}else
				{
					gameObject.transform.position = gameObject.transform.position + new Vector3(0,displaced,0);
				}
			
			}else
			{
				RectTransform rt = gameObject.GetComponent<RectTransform>();
				rt.pivot = new Vector2(0.5f, 0.59f); //for normal, its 0.51 y
			}
		
			//extreme phone therefore needs to be displaced by 0.05*height
		}
	}

}
