/*
 * Promenade background. Start hides Entrance, shows Nancy when nancyGroupie is set, beams Nelly
 * (and sometimes the camera) to the spot matching previousRoom, and shows the conch case when
 * flagged. RoomLoad then walks Nelly in if she came from the Nave and, on the first visit, queues
 * Intro: a camera pan to the far end with one line.
 */
using UnityEngine;

public class PromenadeBG : BackgroundClassInteractive 
{
	/// <summary>
	/// Start sets this only for arrivals from rooms 1 to 9; RoomLoad then queues a walk onto the
	/// promenade.
	/// </summary>
	bool move = false;

	void Start()
	{
		MakeOnlyInvisible("Entrance");
		if(GetFlag("nancyGroupie"))
		{
			MakeVisible("Nancy");
		}
		int prevroomint = theAppInfos.GetSetting("previousRoom");
		// Room 0 is excluded here and also fails the later checks, so it gets no beam.
		if(prevroomint <= 9 && prevroomint != 0)// from nave
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-15.11028f,-4.960677f,21.99f), 0.9f);
			QueueAnimationForProtagonist("Downward");
			move = true;
		}
		else if(prevroomint == 14)//from courthouse
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-1.46f,-2.367f,21.99f), 0.9f);
			QueueAnimationForProtagonist("LeftDownward");
			theCalls.BeamCamera(new Vector3(-1.53591f,0.0f,2f));
		}
		else if(prevroomint == 12) //from gropup helper
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-7.1f,-0.21f,21.99f), 0.8f);
			QueueAnimationForProtagonist("Downward");
		}
		else if(prevroomint == 13) // from clink
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-4.4f,-0.5f,21.99f), 0.8f);
			QueueAnimationForProtagonist("Downward");
		}
		else if(prevroomint == 16 || prevroomint == 29 )// from manor
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(6.22f,-1.552014f,21.99f), 0.8f);
			QueueAnimationForProtagonist("Downward");
			theCalls.BeamCamera(new Vector3(5.471133f,0.0f,2f));
		}
		else if(prevroomint >= 17) // from harbour
		{
			// Room 29 is taken by the manor branch above, so only other values from 17 up reach
			// here; 10, 11 and 15 match no branch.
			BeamAndResetNellyToPositionWithSize(new Vector3(-7.6f,-5.2f,21.99f), 0.9f);
			QueueAnimationForProtagonist("RightUpward");
		}
		if(GetFlag("conchInFrontOfCourthouse"))
		{
			MakeVisible("promenade_spry_case_conch");
		}
	}
	public override void RoomLoad ()
	{
		if(move)
		{
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(-6.99f,-2.45f,21.99f));
			QueueUnblockTouchEvent();
		}
		if(!GetFlag("promenadeSeenBefore"))
		{
			// This block is lifted by the final queued step of Intro.
			QueueBlockTouchEvent();
			SetFlag("promenadeSeenBefore", true);
			QueueInvokeInThisObject("Intro");
		}
	}
	public void Intro()
	{
		// Below 3, the main camera pans directly and returns to the position read when Intro runs;
		// otherwise the CameraRB rig's RBScript moves and the camera is sent back to Nelly.
		if(CameraControllerInUse < 3)
		{
			Vector3 originalPos = Camera.main.transform.position;
			QueueMoveCamera(new Vector3(5.59f,0.0f,2f),3.0f);
			QueueWait(3.0f);
			QueueDisplayStringWithNumber(4855);//Theres no where to go
			QueueWait(1.0f);
			QueueMoveCamera(originalPos,2.5f);
			QueueUnblockTouchEvent();
		}
		else
		{
			// Use RB Instead
			GameObject rbFollower = GameObject.Find("CameraRB");
			if(rbFollower)
			{
				RBScript rb = rbFollower.GetComponent<RBScript>();
				if(rb)
				{
					QueueBlockTouchEvent();
					rb.MoveRBToPosition(new Vector3(5.59f,0.0f,2f), false);
					QueueWait(5.0f);
					QueueDisplayStringWithNumber(4855);//Theres no where to go
					QueueWait(0.5f);
					QueueMoveCameraToNelly(1.0f);
					QueueUnblockTouchEvent();
				}
			}
		}
	}

	/// <summary>
	/// Sends the CameraRB rig to the same far point as Intro, then re-enables horizontal movement
	/// and following Nelly.
	/// </summary>
	void MoveBack()
	{
		GameObject rbFollower = GameObject.Find("CameraRB");
		if(rbFollower)
		{
			RBScript rb = rbFollower.GetComponent<RBScript>();
			if(rb)
			{
				rb.MoveRBToPosition(new Vector3(5.59f,0.0f,2f), false);
				rb.EnableHorizontalMovement();
				rb.FollowNellyAgain();
			}
		}
	}
}
