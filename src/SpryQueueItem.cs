/// <summary>
/// Holds one queued sound entry: its name, a TheSpryScript.activeState, whether it interrupts the
/// current sound, a start time and a subtitle number that defaults to 0.
/// </summary>
public class SpryQueueItem
{
	public SpryQueueItem ()
	{
	}

	public SpryQueueItem(string songName, TheSpryScript.activeState theState, bool interrupt, double time, int subtitle= 0)
	{
		SoundName = songName;
		State = theState;
		InterruptCurrent = interrupt;
		StartTime = time;
		Subtitle = subtitle;
	}
	
	public string SoundName
	{
		get;
		set;
	}
	
	public TheSpryScript.activeState State {
		get;
		set;
	}
	
	public bool InterruptCurrent {
		get;
		set;
	}
	
	public double StartTime
	{
		get;
		set;
	}
	
	public int Subtitle
	{
		get; set;
	}
}
