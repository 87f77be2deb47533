/*
 * Drives the tea shop scene. TeaShopBG prepares it on Start from the saved flags, blocks touch,
 * and in RoomLoad either walks the protagonist in or plays a one-time book handover, each path
 * ending with a queued unblock; its Update replays a background animation on a timer. The other
 * classes answer examine, use and item actions by queuing text, animations and flag changes. The
 * coffee machine opens an overlay and exposes five public methods that each grant an ingredient
 * and run the brewing effect. Nancy's script joins a shell-music path and a magazine path that
 * each set a flag and call BecomeGroupie once the other flag is set; on later visits Start reacts
 * to the nancyGroupie flag.
 */
using UnityEngine;

public class TeaShopBG : BackgroundClassInteractive
{
	/// <summary>
	/// Decided in Start and read in RoomLoad; cleared once the handover has been queued.
	/// </summary>
	private bool tellInTeaShop;
	public float smokeTimer=12;
	private void Start()
	{
		// Runs on every load: while lowmanSoberedUp is false, lowmanDrunk is forced true, which is
		// the flag TeaShopMachineScript reads.
		if(!GetFlag("lowmanSoberedUp")){SetFlag("lowmanDrunk",true);}
		// In the groupie state Nancy and the magazine are hidden, and the coffee machine is shown
		// and moved to sorting order 30.
		if(GetFlag("nancyGroupie"))
		{
			MakeInvisible("Nancy",true);MakeVisible("CoffeeMachine");
			MakeInvisible("TSMagazine",true);
			theCalls.SetSortingLayerOrder(30,theCalls.GameObjectFind("CoffeeMachine"));
			DoAnimationForObject("ModifiedIdle","CoffeeMachine");
		}
		// The handover plays only once, and only when groatDeeds and hasBook are both set and
		// nellyToldInteaShop is not.
		if(!GetFlag("nellyToldInteaShop") && GetFlag("groatDeeds") && GetFlag("hasBook")){tellInTeaShop=true;}
		// Touch stays blocked until RoomLoad's chosen branch reaches its queued unblock.
		theCalls.BlockTouchEvents();
	}public override void RoomLoad()
	{
		if(!tellInTeaShop){MoveNellyToPosition(new Vector3( 5.22f,-5.39f,21.99f));QueueUnblockTouchEvent();
		}else
		{
			// The flag is set right away, so a later load fails the check in Start even if the
			// queued scene has not finished.
			SetFlag("nellyToldInteaShop",true);	MoveNellyToPosition(new Vector3(-1.2f,-5.36f,21.8f));
			QueueAnimationForProtagonist("RightUpward");
			QueueAnimationWithNameForObjectName("Appear","Professor");	QueueDisplayStringWithNumber(3801);
			QueueWait(0.2f);
			QueueGeneralGive("Professor","Nelly","ModifiedInteract","Interact",0.05f,
			                 new Vector3(-1.2f,-5.36f,21.99f),new Vector3(-1.2f,-5.36f,21.99f),
			                 0.968f,"RightUpward","RightUpward");
			// Queued, so the book leaves the inventory at this point in the sequence, after the
			// give animation.
			theCalls.QueueRemoveFromInventory("Book");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3802);
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("ModifiedAppear","Professor");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("Idle","Professor");
			QueueReportAchievement("Borrower");
			// Reset immediately, not queued.
			tellInTeaShop=false;
			QueueUnblockTouchEvent();
		}
	}
	public override void Update()
	{
		// While anything is blocked the countdown pauses, because the method returns before the
		// timer is touched.
		base.Update();if(BackgroundEventsClass.AnythingIsBlocked()){return;}
		// Example: from 12, each unblocked frame subtracts its delta time; at 60 fps the timer
		// reaches zero after about 720 frames, and the frame after that resets it and plays the
		// animation.
		if(smokeTimer>0){smokeTimer-=Time.deltaTime;return;}
		// Always reset to 12, whatever value the public field started with.
		smokeTimer=12;
		DoAnimationForObject("Alt1","Periwig");
	}
}
public class TeaShopBayWindowScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3803);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3804);QueueDisplayStringWithNumber(3805);
	}
}
public class TeaShopBooksScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3812);
	}
}
public class TeaShopClockScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3813);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3814);
	}
}public class TeaShopCrockeryScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3810);QueueDisplayStringWithNumber(3811);
	}
}
public class TeaShopExitScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3815);
	}
	public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(9.85f,-4.926839f,21f));
		// The level load is queued after the walk to the door.
		QueueLevelLoad(17);
	}
}public class TeaShopJunkScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3809);
	}
}
public class TeaShopKnickKnacksScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3806);QueueDisplayStringWithNumber(3807);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3808);
	}
}
public class TeaShopMachineScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("lowmanDrunk")){QueueDisplayStringWithNumber(4948);
		}else{QueueDisplayStringWithNumber(4957);}
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		// While lowmanDrunk is set, the protagonist walks to the machine and the overlay opens;
		// otherwise only a line is shown.
		if(GetFlag("lowmanDrunk"))
		{
			MoveNellyToPosition(new Vector3(4.53f,-5.36f,21.5f),true);
			QueueAnimationForProtagonist("LeftUpward");
			QueueDisplayStringWithNumber(4950);
			// Invoked by name, so renaming ShowOverlay would silently break this call.
			QueueInvokeInThisObject("ShowOverlay");
			QueueAnimationForProtagonist("Idle");
		}else{
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(4951);
		}
	}
	/// <summary>
	/// Loads the overlay prefab named "CoffeeMachineOverlay" from Resources and shows it.
	/// </summary>
	private void ShowOverlay(){NCGUI.LoadAndShowOverlayFromResources("CoffeeMachineOverlay",null);}
	/// <summary>
	/// Each of the five ingredient methods follows one pattern: find FunctionCalls on the
	/// PersistentTag object if it is not cached yet, queue a text line, add the named item, close
	/// the overlays, then queue the brewing effect. If FunctionCalls cannot be found, nothing
	/// happens.
	/// </summary>
	public void Cinnamon()
	{
		if(theCalls==null){GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");theCalls=pers.GetComponent<FunctionCalls>();}
		if(theCalls!=null)
		{
			theCalls.QueueDisplayStringWithNumber(4952);theCalls.CollectToInventory("Cinnamon");
			theCalls.QueueInvokeInFunctionCalls("CloseOverlays");
			// Invoked by its name string, spelling included, so the method name below must match
			// exactly.
			QueueInvokeInThisObject("CoffeMachineMakeCoffee");
		}
	}
	public void Cocoa()
	{
		if(theCalls==null){GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");theCalls=pers.GetComponent<FunctionCalls>();}
		if(theCalls!=null)
		{
			theCalls.QueueDisplayStringWithNumber(4953);theCalls.CollectToInventory("Cocoa");
			theCalls.QueueInvokeInFunctionCalls("CloseOverlays");
			QueueInvokeInThisObject("CoffeMachineMakeCoffee");
		}
	}
	public void Sober()
	{
		if(theCalls==null){GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");theCalls=pers.GetComponent<FunctionCalls>();}
		if(theCalls!=null)
		{
			theCalls.QueueDisplayStringWithNumber(4954);theCalls.CollectToInventory("Sober");
			theCalls.QueueInvokeInFunctionCalls("CloseOverlays");
			QueueInvokeInThisObject("CoffeMachineMakeCoffee");
		}
	}
	public void Hemp()
	{
		if(theCalls==null){GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");theCalls=pers.GetComponent<FunctionCalls>();}
		if(theCalls!=null)
		{
			theCalls.QueueDisplayStringWithNumber(4955);theCalls.CollectToInventory("Hemp");
			theCalls.QueueInvokeInFunctionCalls("CloseOverlays");
			QueueInvokeInThisObject("CoffeMachineMakeCoffee");
		}
	}
	public void Frappe()
	{
		if(theCalls==null){GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");theCalls=pers.GetComponent<FunctionCalls>();}
		if(theCalls!=null)
		{
			theCalls.QueueDisplayStringWithNumber(4956);theCalls.CollectToInventory("Frappe");
			theCalls.QueueInvokeInFunctionCalls("CloseOverlays");
			QueueInvokeInThisObject("CoffeMachineMakeCoffee");
		}
	}
	/// <summary>
	/// The steam animation and sound start right away; only the wait and the interact animation are
	/// queued.
	/// </summary>
	public void CoffeMachineMakeCoffee()
	{
		DoAnimationForObject("Interact","Steam");
		DoSound("coffee_machine","CoffeeMachine");
		QueueWait(2f);QueueInteractAnimation();
	}
}public class TeaShopNancyScript : ObjectInteractive
{
	private BackgroundEventsClass theBGEvents;
	/// <summary>
	/// Set by StopSong and cleared by Update once the volume reaches zero.
	/// </summary>
	private bool fadeOutSpry=false;
	/// <summary>
	/// The AudioSource on the "Nancy" object, looked up lazily the first time Update fades.
	/// </summary>
	private AudioSource ns;
	public override void Examine(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(3.18f,-2.32f,21.99f));
		QueueDisplayStringWithNumber(2847);
	}public override void Interact(RaycastHit hit,PositionAndNameEventArgs posAName)
	{
		SetFlag("talkingToLucky",false);
		// lookingForMuseAndDoneAhem is set only when lookingForMuse and doneAhem are both true.
		if(GetFlag("lookingForMuse")){if(GetFlag("doneAhem")){SetFlag("lookingForMuseAndDoneAhem",true);}}
		MoveNellyToPosition(new Vector3(4.7f,-5.18f,21.99f),true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueDoDialogue("dNancy_root");
	}
	private void PushSprySubtitles()
	{
		// Pushes a blank 2-second line and four file lines of 2.5, 2.5, 2 and 2 seconds, 11
		// seconds in all.
		NCGUI.ActivateNotes();
		NCGUI.PushSubtitleLine(" ",2f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4528),2.5f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4529),2.5f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4530),2f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4531),2f);
	}
	private void PurgeSubtitles(){NCGUI.PurgeSubtitles();}
	public override void InteractInventory(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		// Matching is by case-insensitive substring, so any item whose name contains "conch" or
		// "shell" takes this path.
		if(activeInventory.IndexOf("conch",System.StringComparison.OrdinalIgnoreCase)>=0 || activeInventory.IndexOf("shell",System.StringComparison.OrdinalIgnoreCase)>=0)
			{
			// The full song scene needs both spryShell and gotShellPhones; having the phones
			// without spryShell gives one reply, and every other case gives another.
			if(GetFlag("spryShell") && GetFlag("gotShellPhones")){
				MoveNellyToPosition(new Vector3(4.7f,-5.18f,21.99f),true);QueueBlockTouchEvent();
				QueueAnimationForProtagonist("LeftUpward");
				QueueSetFlag("nancyHeardMusic",true);
				QueueDisplayStringWithNumber(2856);
				QueueHalflongInteractAnimation();
				QueueMakeVisibleByName("Conchita");
				QueueWait(0.5f);
				// Background audio is ducked during the song and restored by UndoDuckToSilence
				// after it stops.
				QueueAnimationWithNameForObjectName("Appear","Nancy");QueueInvokeInFunctionCalls("DuckToSilence");
				QueueWait(0.2f);
				QueueAnimationWithNameForObjectName("ModifiedInteract","Nancy");
				QueueWait(0.8f);
				// PlayVerseNo runs now, not through the Queue helpers, and appends a sound step to
				// BackgroundEventsClass's after-movement animation queue; the subtitles are
				// invoked by name.
				PlayVerseNo(1);QueueInvokeInThisObject("PushSprySubtitles");
				QueueAnimationWithNameForObjectName("ModifiedTalk","Nancy");
				QueueWait(8f);
				// Starts the fade that Update carries out.
				QueueInvokeInThisObject("StopSong");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("MAlt1","Nancy");
				QueueInvokeInFunctionCalls("UndoDuckToSilence");
				QueueHalflongInteractAnimation();
				QueueMakeInvisibleByName("Conchita");QueueWait(1.5f);
				QueueInvokeInThisObject("PurgeSubtitles");
				QueueDisplayStringWithNumber(2857);
				QueueDisplayStringWithNumber(2858);
				QueueWait(0.5f);
				// nancySeenMag is read now, so a magazine shown earlier adds this line.
				if(GetFlag("nancySeenMag")){QueueDisplayStringWithNumber(2859);}
				QueueDisplayStringWithNumber(2860);
				QueueWait(0.05f);QueueBlockTouchEvent();
				ResetActiveItemInInventory();
				// If the magazine was already shown, BecomeGroupie is called directly; otherwise
				// Nancy returns to idle and touch is unblocked.
				if(GetFlag("nancySeenMag")){theCalls.BecomeGroupie();
				}else{
					QueueWait(0.2f);
					QueueAnimationWithNameForObjectName("ModifiedIdle","Nancy");
					QueueWait(1.5f);
					QueueDisplayStringWithNumber(2861);
					QueueWait(0.1f);
					QueueAnimationWithNameForObjectName("ModifiedIdle","Nancy");
					QueueUnblockTouchEvent();
				}
			}else if(!GetFlag("spryShell") && GetFlag("gotShellPhones")){
				QueueDisplayStringWithNumber(2862);
			}else{
				QueueDisplayStringWithNumber(2863);
			}
		}else if(activeInventory.IndexOf("magazine",System.StringComparison.OrdinalIgnoreCase)>=0){
			// Accepts a magazine when magazineDoctored is set or the item name contains "octor" (a
			// case-sensitive match).
			if(GetFlag("magazineDoctored") || activeInventory.IndexOf("octor")>-1)
			{
				MoveNellyToPosition(new Vector3(4.7f,-5.18f,21.99f),true);QueueBlockTouchEvent();
				QueueAnimationForProtagonist("LeftUpward");
				QueueSetFlag("nancySeenMag",true);
				QueueDisplayStringWithNumber(2865);
				QueueAnimationForProtagonist("Interact");QueueWait(0.3f);
				QueueWait(0.5f);
				QueueDisplayStringWithNumber(2866);
				QueueDisplayStringWithNumber(2867);
				if(GetFlag("nancyHeardMusic")){QueueDisplayStringWithNumber(2868);}
				QueueDisplayStringWithNumber(2869);
				QueueDisplayStringWithNumber(2870);
				// Removes the item by the exact name "Doctored Magazine".
				theCalls.QueueRemoveFromInventory("Doctored Magazine");
				QueueWait(0.05f);
				ResetActiveItemInInventory();
				// Mirrors the shell path: if the music was already heard, the magazine completes
				// the groupie condition.
				if(GetFlag("nancyHeardMusic")){theCalls.BecomeGroupie();
				}else{
					QueueDisplayStringWithNumber(2871);
					QueueDisplayStringWithNumber(2872);
					QueueWait(0.1f);
					QueueAnimationWithNameForObjectName("ModifiedIdle","Nancy");
					QueueUnblockTouchEvent();
				}
			}else{
				QueueDisplayStringWithNumber(2864);
			}
		}else{
			QueueDisplayStringWithNumber(2873);
		}
	}
	public override void InteractSebastian(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory)
	{
		QueueDisplayStringWithNumber(4683);QueueDisplayStringWithNumber(4684);
	}
	public void StopSong(){fadeOutSpry=true;}
	/// <summary>
	/// Volume drops by 0.2 per second, so a full volume of 1 reaches zero in about 5 seconds, which
	/// ends the fade. If the Nancy object or its AudioSource is missing, the lookup is retried each
	/// frame.
	/// </summary>
	public void Update(){
		if(fadeOutSpry)
		{
			if(ns==null)
			{
				GameObject gnh=theCalls.GameObjectFind("Nancy");
				if(gnh){ns=gnh.GetComponent<AudioSource>();}
			}
			if(ns)
			{
				float fne=ns.volume;fne-=0.2f*Time.deltaTime;
				ns.volume=fne;
				if(fne<=0){fadeOutSpry=false;}
			}
		}
	}
	/// <summary>
	/// Builds a two-digit clip name: 1 gives "verse_01", 12 gives "verse_12". The step plays from
	/// the "Conchita" object, and nothing is queued if no PersistentTag object exists.
	/// </summary>
	private void PlayVerseNo(int no)
	{
		GameObject pers=GameObject.FindGameObjectWithTag("PersistentTag");
		if(pers){BackgroundEventsClass bc=pers.GetComponent<BackgroundEventsClass>();
			EffectsPlayer ep=pers.GetComponent<EffectsPlayer>();string sobj;
		if(no<10){sobj="verse_0"+no;}else{sobj="verse_"+no;}
			AnimationStep ast=new AnimationStep();ast.PlaySound(ep,sobj,true);
			ast.SetSoundSource("Conchita");
			bc.AddToAfterMovementAnimationQueue(ast);
		}
	}
}
