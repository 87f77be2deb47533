/*
 * Endorsement notice. Examine and Interact behave the same: both show its two lines and set
 * learInvestigateGroat and readNoticeboard1, as the cloth scene does.
 */
using UnityEngine;

public class NoticeboardEndorsementScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4495);
		QueueDisplayStringWithNumber(4496);
		SetFlag("learInvestigateGroat", true);	
		SetFlag("readNoticeboard1", true);	
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4495);
		QueueDisplayStringWithNumber(4496);
		SetFlag("learInvestigateGroat", true);	
		SetFlag("readNoticeboard1", true);	
	}

}
