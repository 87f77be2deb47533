/*
 * Passes a stop request to the PromoBanner on each assigned banner, skipping null entries and
 * objects without that component.
 */
using UnityEngine;

public class DownloadStopper : MonoBehaviour {

	public GameObject[] downloadingBanners;
	
	public void StopDownloads()
	{
		if(downloadingBanners != null && downloadingBanners.Length>0)
		{
			foreach(GameObject target in downloadingBanners)
			{
				if(target != null)
				{
					PromoBanner script = target.GetComponent<PromoBanner>();
					if(script)
					{
						script.StopDownloads();
					}
				}
			}
		}
	}
}
