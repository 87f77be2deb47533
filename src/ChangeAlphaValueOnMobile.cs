/*
 * On platforms flagged NonLinearGammaPlatform, sets the alpha of this object's sprite color, or
 * failing that its material color, to ValueToChangeTo once at start.
 */
using UnityEngine;

public class ChangeAlphaValueOnMobile : MonoBehaviour {
	
	public float ValueToChangeTo;

	void Start () 
	{
		if(PersistentScript.NonLinearGammaPlatform)
		{
			// ValueToChangeTo is on the 0–255 byte scale, and anything under 0.5 would cast to 0,
			// so it is replaced with 180; for example, 0.3 becomes alpha 180.
			if(ValueToChangeTo<0.5f)
			{
				ValueToChangeTo = 180f;
			}
			
			SpriteRenderer _SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
			if(_SpriteRenderer)
			{
				Color32 tempColor = (Color32)(_SpriteRenderer.color);
				tempColor.a = (byte)ValueToChangeTo;
				_SpriteRenderer.color = tempColor;
			}else
			{
				// Only reached when there is no SpriteRenderer; reading Renderer.material gives
				// this object its own material instance.
				Renderer _Renderer = gameObject.GetComponent<Renderer>();
				if(_Renderer)
				{
					Color32 tempColor = (Color32)_Renderer.material.color;
					tempColor.a = (byte)ValueToChangeTo;
					_Renderer.material.color = tempColor;
				}
			}
		}

	}

}
