/*
 * Pier background. Start localizes the backdrop, then splits on beenInPier. The first visit resets
 * act state, clears the inventory and map, disables Sebastian's collider, blocks touch and sets
 * introDialogue, which RoomLoad reads to play the arrival scene and unblock touch. Later visits
 * hide Sebastian, place Nelly and the camera by the room she came from, and fade out or hide each
 * solved area.
 */
using UnityEngine;

public class PierBG : BackgroundClassInteractive 
{
	/// <summary>
	/// Only the first-visit branch of Start sets this, and RoomLoad plays the intro only when it is
	/// true.
	/// </summary>
	bool introDialogue = false;

	void Start()
	{
		string language = theAppInfos.GetTheSystemLanguage();
		// Only DE, FR, ES and IT swap the backdrop; any other language code keeps BGEN.
		if(!language.Equals("EN"))
		{
			if(language.Equals("DE"))
			{
				MakeInvisible("BGEN", true);
				MakeVisible("BGDE");
			}
			else if(language.Equals("FR"))
			{
				MakeInvisible("BGEN", true);
				MakeVisible("BGFR");
			}
			else if(language.Equals("ES"))
			{
				MakeInvisible("BGEN", true);
				MakeVisible("BGES");
			}
			else if(language.Equals("IT"))
			{
				MakeInvisible("BGEN", true);
				MakeVisible("BGIT");
			}
		}	

		// This is queued on every load, even though return visits hide Sebastian straight after.
		QueueAnimationWithNameForObjectName("LeftDownward", "Sebastian");

		if(!GetFlag("beenInPier"))
		{
			SetFlag("beenInPier", true);
			SetFlag("inSecondAct", false);
			ClearInventory();
			SetFlag("gotMap", false);
			NCGUI.DisableMap();
			introDialogue = true;
			// Sebastian's collider is turned off so he cannot be clicked during the intro; the
			// final queued step of RoomLoad lifts the touch block set here.
			GameObject sebb = theCalls.GameObjectFind("Sebastian");
			if(sebb)
			{
				sebb.GetComponent<Collider>().enabled = false;
			}
			theCalls.BlockTouchEvents();
		}
		else
		{
			MakeInvisible("Sebastian", true);
			// Rooms 25 to 28 are the levels loaded by PierMemoryScript, PierHorrorScript,
			// PierLoveScript and PierShameScript. Each branch places Nelly and the camera at the x
			// and y that script walked her to; for example, 26 returns her to (2.52, -0.4). Any
			// other value matches no branch, and Nelly is not beamed.
			int prevroomint = theAppInfos.GetSetting("previousRoom");

			if(prevroomint == 25)
			{
				BeamAndResetNellyToPositionWithSize(new Vector3(-2.4f,-1.81f,21.99f), 0.62f);
				theCalls.BeamCamera(new Vector3(-2.35f,-1.81f,2f));
				QueueAnimationForProtagonist("RightDownward");
			}
			else if(prevroomint == 26)
			{
				BeamAndResetNellyToPositionWithSize(new Vector3(2.52f,-0.4f,21.99f), 0.4f);
				theCalls.BeamCamera(new Vector3(2.52f,-0.4f,2f));
				QueueAnimationForProtagonist("Downward");
			}
			else if(prevroomint == 27)
			{
				BeamAndResetNellyToPositionWithSize(new Vector3(5.953f,0.253f,21.99f), 0.4f);
				theCalls.BeamCamera(new Vector3(5.953f,0.253f,2f));
				QueueAnimationForProtagonist("Downward");
			}
			else if(prevroomint == 28)
			{
				BeamAndResetNellyToPositionWithSize(new Vector3(8.585f,-0.492f,21.99f), 0.4f);
				theCalls.BeamCamera(new Vector3(8.585f,-0.492f,2f));
				QueueAnimationForProtagonist("LeftDownward");
			}

			// Each solved area has two states. If it was just solved, the object is untagged,
			// faded out and loses its collider, and the just-solved flag is cleared so that later
			// visits only hide it at once. monoFear pairs with justSolvedHorror and the Horror
			// object.
			if(GetFlag("monoLove"))
			{
				if(GetFlag("justSolvedLove"))
				{
					theCalls.ChangeTagOfObject("Love", "Untagged");
					theCalls.FadeOutObject("Love");
					theCalls.DisableCollider("Love");
					SetFlag("justSolvedLove", false);
				}
				else
				{
					MakeInvisible("Love", true);
				}

			}

			if(GetFlag("monoFear"))
			{
				if(GetFlag("justSolvedHorror"))
				{
					theCalls.ChangeTagOfObject("Horror", "Untagged");
					theCalls.FadeOutObject("Horror");
					theCalls.DisableCollider("Horror");
					SetFlag("justSolvedHorror", false);
				}
				else
				{
					MakeInvisible("Horror", true);
				}

			}

			if(GetFlag("monoShame"))
			{
				if(GetFlag("justSolvedShame"))
				{
					theCalls.ChangeTagOfObject("Shame", "Untagged");
					theCalls.FadeOutObject("Shame");
					theCalls.DisableCollider("Shame");
					SetFlag("justSolvedShame", false);
				}
				else
				{
					MakeInvisible("Shame", true);
				}

			}

		}

	}

	public override void RoomLoad ()
	{
		if(introDialogue)
		{
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Right");
			QueueWait(0.1f);
			QueueAnimationForProtagonist("Left");
			QueueWait(0.1f);
			QueueAnimationForProtagonist("Downward");

			QueueDisplayStringWithNumber(3966); //Place of early memories
		    	QueueWait (0.2f);
		    QueueDisplayStringWithNumber(3967); //Bloodbeard appears
		    	QueueAnimationForProtagonist("RightDownward");
		    QueueDisplayStringWithNumber(3968); //Why are you here?
		    QueueDisplayStringWithNumber(3969); //Running slow? Of course your are.
		    QueueDisplayStringWithNumber(3970); //Its OK. I know quite a few things.
		    QueueDisplayStringWithNumber(3971); //And thats why Im here.
		    QueueDisplayStringWithNumber(3972); //I saw you take the map.
		    QueueDisplayStringWithNumber(3973); //You can travel through old somethings to find the scattered something.
		    QueueDisplayStringWithNumber(3974); //You will need to find the three letters. The final letter will bring you home.

		    QueueAnimationWithNameForObjectName("Appear", "Sebastian");
		    QueueWait (1.0f);
		    QueueDisplayStringWithNumber(3975); //Sebastian appears!
		    QueueWait (1.0f);
		    QueueDisplayStringWithNumber(3976); 
		    QueueWait (1.0f);
		    QueueAnimationForProtagonist("LeftUpward");
		    QueueWait (2.5f);
		    QueueAnimationForProtagonist("Downward");
		    QueueWait (0.1f);
		    QueueDisplayStringWithNumber(3977); //You cant break the cycle
		    QueueDisplayStringWithNumber(3978);
		    QueueWait (1.0f);
		    QueueDisplayStringWithNumber(3979);

		    QueueWait (0.1f);
		    QueueDisplayStringWithNumber(3980);


			QueueUnblockTouchEvent();
		}
	}
}
