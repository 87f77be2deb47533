/*
 * Reacts to the player examining, using or applying an inventory item to objects around the stalls
 * and racetrack by queuing steps through the ObjectInteractive helpers: walking the protagonist to
 * a fixed point, playing animations, showing numbered text lines, starting dialogues, setting
 * flags, changing inventory and loading levels. Branches are picked from flags read when the
 * handler runs (fouDoped, habernaraShoed, cheatingAtRace, admiralWonRace), while flags written
 * with QueueSetFlag only change when the queue reaches that step. Multi-step scenes are bracketed
 * by QueueBlockTouchEvent and QueueUnblockTouchEvent so the player cannot start another action
 * while the queue plays out.
 */
using UnityEngine;

public class StallsFleeceScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3346);
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		// Touch is blocked after the walk is queued and unblocked at the end of the next line, so
		// the pick-up and both text lines play without interruption.
		MoveNellyToPosition(new Vector3(-5.01f,-6.37f,21f),true);QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Downward");QueueDisplayStringWithNumber(3344);
		CollectToInventory();QueueDisplayStringWithNumber(3345);QueueUnblockTouchEvent();
	}
}public class StallsFouScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		// Before Fou is doped one line is shown; once doped the text depends only on whether the
		// admiral has won the race.
		if(!GetFlag("fouDoped")){
			QueueDisplayStringWithNumber(2700);
			// The extra line is only added in the undoped state, after the first description.
			if(GetFlag("knowsFouSecret")){QueueDisplayStringWithNumber(4917);}
		}else if(GetFlag("admiralWonRace")){QueueDisplayStringWithNumber(2701);
		}else if(GetFlag("fouDoped")){QueueDisplayStringWithNumber(2702);}
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-0.64f,-3.67f,21.9f),true);
		QueueAnimationForProtagonist("RightUpward");
		QAnimForObjectName("SecondModifiedIdle","Fou");
		QueueWait(0.5f);
		// The dialogue tree is only reachable before doping; the later states give fixed text.
		if(!GetFlag("fouDoped")){QueueDoDialogue("dFou_root");
		}else if(GetFlag("admiralWonRace")){QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(2703);QueueWait(1f);
			QueueAnimationWithNameForObjectName("ModifiedIdle","Fou");
			QueueUnblockTouchEvent();
		}else{
			QueueDisplayStringWithNumber(2704);
		}
	}
	public override void InteractInventory(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		// Item names are matched exactly and case-sensitively, so only the literal "Plank" or
		// "Pills" get their own replies; any other item gets the generic line.
		if(activeInventory.Equals("Plank")){
			QueueDisplayStringWithNumber(4958);
			QueueDisplayStringWithNumber(4959);
		}else if(activeInventory.Equals("Pills")){
			QueueDisplayStringWithNumber(4997);
		}else{
			QueueDisplayStringWithNumber(2712);
		}
	}
}public class StallsHabernaraLegScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3356);
		QueueDisplayStringWithNumber(3357);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3358);
	}
	public override void InteractInventory(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		// The flag is read once, when the item is applied, and both branches that need it use this
		// value.
		bool cheating=GetFlag("cheatingAtRace");
		// The plain horseshoe only gets a comment while cheating; the tarry one does the actual
		// shoeing.
		if(activeInventory.Equals("Horseshoe") && cheating){
			QueueDisplayStringWithNumber(3359);QueueDisplayStringWithNumber(3360);
		}else if(activeInventory.Equals("Tarry Horseshoe") && cheating){
			MoveNellyToPosition(new Vector3(2.52f,-4.55f,21.9f),true);QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueHalflongInteractAnimation();
			QueueMakeVisibleByName("HorseshoeHab");
			// Removal is queued, so the item stays in the inventory until this step runs.
			theCalls.QueueRemoveFromInventory("Tarry Horseshoe");
			// Queued as well; StallsHabernaraScript and StallsWoeBeGoneScript see habernaraShoed
			// as true only after the scene reaches this step.
			QueueSetFlag("habernaraShoed",true);
			QueueDisplayStringWithNumber(3361);
			QueueDisplayStringWithNumber(3362);
			QueueDisplayStringWithNumber(3363);
			QueueDisplayStringWithNumber(3364);
			QueueDisplayStringWithNumber(3365);
			QueueDisplayStringWithNumber(3366);
			QueueAnimationForProtagonist("Downward");QueueWait(0.2f);
			QueueDisplayStringWithNumber(3367);
			QueueUnblockTouchEvent();
		}else{QueueDisplayStringWithNumber(3368);}
	}
}
public class StallsHabernaraScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		// A won race takes priority over the shoed state; only before the race does habernaraShoed
		// choose between the two other descriptions.
		if(GetFlag("admiralWonRace"))
			{QueueDisplayStringWithNumber(2708);
		}else if(!GetFlag("habernaraShoed")){QueueDisplayStringWithNumber(2707);
			if(GetFlag("knowsHabernaraSecret")){QueueDisplayStringWithNumber(4918);}
		}else{
			QueueAnimationForProtagonist("Downward");QueueDisplayStringWithNumber(2709);
		}
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(2.69f,-3.56f,21.9f),true);
		QueueAnimationForProtagonist("RightUpward");
		// Same priority as Examine: won race, then unshod (dialogue), then shod.
		if(GetFlag("admiralWonRace"))
			{QueueDisplayStringWithNumber(2705);
		}else if(!GetFlag("habernaraShoed")){QueueDoDialogue("dHabernara_root");
		}else{QueueDisplayStringWithNumber(2706);}
	}
	public override void InteractInventory(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		// The horseshoe reply depends on cheatingAtRace; the Plank, Pills and fallback replies use
		// the same numbers as Fou and WoeBeGone.
		if(activeInventory.Equals("Horseshoe")){
			if(GetFlag("cheatingAtRace")){QueueDisplayStringWithNumber(2710);
			}else{QueueDisplayStringWithNumber(2711);}
		}else if(activeInventory.Equals("Plank")){
			QueueDisplayStringWithNumber(4958);
			QueueDisplayStringWithNumber(4959);
		}else if(activeInventory.Equals("Pills")){
			QueueDisplayStringWithNumber(4997);
		}else{
			QueueDisplayStringWithNumber(2712);
		}
	}
}public class StallsRacetrackScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3313);
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-6.547822f,-1.710148f,21.5f),true);
		QueueAnimationForProtagonist("LeftUpward");
		// The level load is queued after the walk and animation, so the scene changes only once
		// they finish.
		QueueLevelLoad(4);
	}
}

public class StallsRibbonScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3331);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-5.93f,-3.75f,21.9f),true);QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");QueueDisplayStringWithNumber(3332);
		// Collection runs between the upward animation and the short wait that turns the
		// protagonist back downward.
		CollectToInventoryCrouch();
		QueueWait(0.25f);QueueAnimationForProtagonist("Downward");
		QueueUnblockTouchEvent();
	}
}
public class StallsSaltScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3325);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3326);
	}
}
public class StallsSpeakerScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3314);
	}
}
public class StallsStrawScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		// Faces a fixed point instead of the object's own position.
		NellyLookingDirection(new Vector3(-7.62f,-3.25f,21.9f));
		QueueDisplayStringWithNumber(3315);
	}
}
public class StallsTreadmillsScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(5018);
	}
}public class StallsTroughScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		// Faces a fixed point, as the straw does.
		NellyLookingDirection(new Vector3(7.58f,-6.05f,21.9f));
		QueueDisplayStringWithNumber(3327);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3328);
	}
}
public class StallsWoeBeGoneScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		if(!GetFlag("admiralWonRace")){QueueDisplayStringWithNumber(2713);
		}else{QueueDisplayStringWithNumber(4794);}
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		// Set right away, not queued, on every use and before any branch.
		SetFlag("metWoeBeGone",true);
		// shillingWoeBeGone is only set when both needKingsShilling and endSoli are already true.
		if(GetFlag("needKingsShilling") && GetFlag("endSoli")){SetFlag("shillingWoeBeGone",true);}
		if(!GetFlag("admiralWonRace"))
		{
			MoveNellyToPosition(new Vector3(3.17f,-5.44f,21.9f),true);QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightDownward");
			// All three sabotage flags must be set for the scripted lines; if any is missing,
			// touch is unblocked and the dialogue tree starts instead.
			if(GetFlag("fouDoped") && GetFlag("cavendishHot") && GetFlag("habernaraShoed"))
			{
				QueueAnimationWithNameForObject("ModifiedIdle",gameObject);
				QueueDisplayStringWithNumber(2714);QueueDisplayStringWithNumber(2715);
				QueueDisplayStringWithNumber(2716);QueueWait(0.2f);
				QueueAnimationWithNameForObject("SecondModifiedIdle",gameObject);
				QueueUnblockTouchEvent();
			}else{QueueUnblockTouchEvent();QueueDoDialogue("dWoebegone_root");}
		}else if(!ObjectIsInInventory("Shilling")){ // first time
			MoveNellyToPosition(new Vector3(2.48f,-5.22f,21.9f),true);QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightDownward");
			QueueAnimationWithNameForObject("ModifiedIdle",gameObject);QueueWait(0.1f);
			QueueDisplayStringWithNumber(2717);QueueDisplayStringWithNumber(2718);
			QueueDisplayStringWithNumber(2719);QueueDisplayStringWithNumber(2720);
			QueueDisplayStringWithNumber(2721);QueueWait(0.2f);
			QueueAnimationWithNameForObject("Interact",gameObject);
			QueueWait(0.5f);QueueAnimationForProtagonist("Interact");
			// The shilling is collected and hasCollectedShilling is queued, so later uses take the
			// second-time branch.
			CollectToInventory("Shilling");QueueSetFlag("hasCollectedShilling",true);
			QueueWait(2f);QueueDisplayStringWithNumber(2722);
			QueueAnimationWithNameForObject("ModifiedAppear",gameObject);
			QueueUnblockTouchEvent();
		}else	// second time+
		{
			MoveNellyToPosition(new Vector3(3.17f,-5.44f,21.9f),true);QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightDownward");
			QueueAnimationWithNameForObject("ModifiedIdle",gameObject);
			QueueDisplayStringWithNumber(2723);QueueWait(1.5f);
			QueueAnimationWithNameForObject("ModifiedAppear",gameObject);
			QueueUnblockTouchEvent();
		}
	}
	public override void InteractInventory(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		if(activeInventory.Equals("Plank")){
			QueueDisplayStringWithNumber(4958);
			QueueDisplayStringWithNumber(4959);
		}else if(activeInventory.Equals("Pills")){
			QueueDisplayStringWithNumber(4997);
		}else{
			QueueDisplayStringWithNumber(2712);
		}
	}
}
