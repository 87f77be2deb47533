/*
 * Second notice. Examine and Interact are identical: both show its two lines and set learKnowsDest
 * and readNoticeboard2, matching the cloth scene.
 */
using UnityEngine;

public class NoticeboardNoticeboardScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4493);
		QueueDisplayStringWithNumber(4494);
		SetFlag("learKnowsDest", true);		
		SetFlag("readNoticeboard2", true);		
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4493);
		QueueDisplayStringWithNumber(4494);
		SetFlag("learKnowsDest", true);		
		SetFlag("readNoticeboard2", true);		
	}
}
