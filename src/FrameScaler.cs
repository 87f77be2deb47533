/*
 * On mobile, scales this RectTransform by Factor and shifts it right by ChangeXPos. With
 * onlyOnVerySmall set, this happens only on very small screens.
 */
using UnityEngine;

public class FrameScaler : MonoBehaviour 
{ 
	public float Factor;
	public bool onlyOnVerySmall;
	public float ChangeXPos;

	void Start () 
	{
		bool MobilePlatform = PersistentScript.MobilePlatform;
		if(MobilePlatform)
		{

			// A Factor of 0.01 or below, or exactly 1, counts as unset; z scale stays 1.
			if(Factor>0.01f && Factor!=1f)
			{
				if(onlyOnVerySmall)
				{
					if(PersistentScript.VerySmallScreen)
					{
						GetComponent<RectTransform>().localScale = new Vector3(Factor,Factor,1);
					}
				}else
				{
					GetComponent<RectTransform>().localScale = new Vector3(Factor,Factor,1);
				}
			}
			
			// Only positive shifts apply, and they add to the world position rather than the
			// anchored position.
			if(ChangeXPos>0.01f)
			{
				if(onlyOnVerySmall)
				{
					if(PersistentScript.VerySmallScreen)
					{
						Vector3 temppos = GetComponent<RectTransform>().position;
						temppos.x += ChangeXPos;
						GetComponent<RectTransform>().position = temppos;
					}
				}else
				{
					Vector3 temppos = GetComponent<RectTransform>().position;
					temppos.x += ChangeXPos;
					GetComponent<RectTransform>().position = temppos;
				}
			}
		}
	}

}
