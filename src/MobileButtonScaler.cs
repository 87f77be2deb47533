using UnityEngine;

public class MobileButtonScaler : MonoBehaviour 
{	//not needed anymore, theyre both the same size for matching collider size

	public float NewScale = 0f;
	public bool OnlyForPhones;

	void Start () 
	{
		bool MobilePlatform = PersistentScript.TouchPlatform;
		
		if(MobilePlatform)
		{	
			if(OnlyForPhones)
			{
				if(!PersistentScript.Tablet)
				{
					Scale();
				}
			}else
			{	
				Scale();
			}
		}
	}
	
	private void Scale()
	{
		// A NewScale of zero or less means no scaling is done.
		if(NewScale > 0)
		{
			GameObject target = gameObject;
			
			if(target)
			{
				target.transform.localScale = new Vector3(NewScale,NewScale,1f);
			}
		}
	}

}
