/*
 * On scene start, shows the open or closed entrance, Nancy and the conch according to their flags.
 * It records beenCourtHouse and queues a short Sebastian animation.
 */
using UnityEngine;

public class CourtHouseBG : BackgroundClassInteractive
{
	void Start()
	{
		if(GetFlag("manorOpen"))
		{
			MakeInvisible("EntranceClosed", true);
			MakeVisible("EntranceOpen");
		}
		if(GetFlag("nancyGroupie"))
			MakeVisible("Nancy");
		
		if(GetFlag("conchInFrontOfCourthouse"))
			MakeVisible("Conch");
		
		SetFlag("beenCourtHouse", true);
		QueueAnimationWithNameForObjectName("ModifiedAppear", "Sebastian");
		QueueWait(0.1F);
		QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
	}
}
