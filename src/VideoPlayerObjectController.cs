using UnityEngine;
using System.Security;
using System.Xml.Schema;
using System.Xml.XPath;
using Mono.Xml;

//This can be put on any item in the game that should be able to stop a playing movie
public class VideoPlayerObjectController : ObjectInteractive {
	/// <summary>
	/// Per instance and never reset, so only the first click on each object is ignored.
	/// </summary>
	private bool clickedBefore = false;
	
	//The first click is ignored; on any later click, stop the movie that is playing
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// The first touch is swallowed, likely the same click that began playback.
		if(!this.clickedBefore){
			this.clickedBefore = true;
			return;
		}
		GameObject VP = GameObject.Find ("PersistentSettings");
		if(VP != null)
		{
			VideoPlayer controlVP = VP.GetComponent<VideoPlayer>();
			if(controlVP != null)
			{
				controlVP.StopMovie();
			}
		}
	}
	
	/// <summary>
	/// Interact and Examine are intentionally inert, so only Touched can stop a movie.
	/// </summary>
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		return;
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		return;
	}
}
