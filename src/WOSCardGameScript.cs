/*
 * Runs a three-card shell game. SetupGame finds the cards, and Shuffle starts a chain of steps
 * timed with Invoke: Shuffle2 to Shuffle6, then Shuffle7 and Deshuffle unless changedTune is set.
 * In those steps card1 and qCard always share one target, while card2 and card3 swap slots.
 * WOSCardScript reports the guess through Tipp, and InvokeEndGame and EndGame park the cards and
 * queue the result dialogue. Touch stays blocked during the chain until Shuffle6 or
 * StopDeshufflingAnim releases it, and the state is shared through flags such as
 * shufflingFinished, lost3Card and changedTune.
 */
using UnityEngine;

public class WOSCardGameScript : ObjectInteractive 
{
	/// <summary>
	/// SetupGame fills these fields. Only card1 and qCard get colliders, because those two trade
	/// which one is touchable.
	/// </summary>
	private GameObject card1 = null;
	private GameObject card2 = null;
	private GameObject card3 = null;
	private GameObject qCard = null;
	private Collider card1Col = null;
	private Collider qCardCol = null;
	private MoveObject card1MO = null;
	private MoveObject card2MO = null;
	private MoveObject card3MO = null;
	private MoveObject qCardMO = null;
	/// <summary>
	/// Slot offsets are added to positionGame during play or to positionGameParked for storage. The
	/// parked base differs only in y (15 against 1.68), so parked cards sit 13.32 units higher.
	/// </summary>
	private Vector3 positionCard1 = new Vector3(-0.36f, -1.66f, -0.6f); 
	private Vector3 positionCard2 = new Vector3(1.95f, -1.66f,-0.6f);
	private Vector3 positionCard3 = new Vector3(4.26f, -1.66f, -0.6f);
	private Vector3 positionGame = new Vector3(-4.11f, 1.68f, 22.0f);
	private Vector3 positionGameParked = new Vector3(-4.11f, 15.0f, 22.0f);
	private Quaternion sideUp = Quaternion.Euler(0, 0, 90.0f);
	private Quaternion sideDown = Quaternion.Euler(0, 180.0f, 90.0f);
	
	/// <summary>
	/// Must run before Shuffle or EndGame, which use these fields without null checks; a card
	/// object that is not found leaves its fields null.
	/// </summary>
	public void SetupGame()
	{
		card1=GameObject.Find("Karte");
		if(card1!=null)
		{
			card1MO = card1.GetComponent<MoveObject>();
			card1Col = card1.GetComponent<Collider>();
		}
		card2=GameObject.Find("Karte2");
		if(card2!=null)
		{
			card2MO = card2.GetComponent<MoveObject>();
		}
		card3=GameObject.Find("Karte3");
		if(card3!=null)
		{
			card3MO = card3.GetComponent<MoveObject>();
		}
		qCard=GameObject.Find("QKarte");
		if(qCard!=null)
		{
			qCardMO = qCard.GetComponent<MoveObject>();
			qCardCol = qCard.GetComponent<Collider>();
		}
	}
	
	/// <summary>
	/// In slow mode all four cards first turn face down over 1.0. Shuffle2 follows after 1.1 in
	/// both modes.
	/// </summary>
	public void Shuffle(bool slow)
	{
		theCalls.BlockTouchEvents();
		
		if(slow)
		{
			card1MO.SetTargetRotation(sideDown, 1.0f);
			card1MO.Unsuspend();
			CardPlayWalkSSound();
			card2MO.SetTargetRotation(sideDown, 1.0f);
			card2MO.Unsuspend();
			CardPlayWalkSSound();
			card3MO.SetTargetRotation(sideDown, 1.0f);
			card3MO.Unsuspend();
			CardPlayWalkSSound();
			qCardMO.SetTargetRotation(sideDown, 1.0f);
			qCardMO.Unsuspend();
		}
		Invoke("Shuffle2", 1.1f);
	}
	
	/// <summary>
	/// Jitters x and y by up to 0.15 either way and keeps z. For example, slot 1 plus positionGame
	/// is (-4.47, 0.02, 21.4), giving x between -4.62 and -4.32; SlightlyFuzzyResult uses 0.05
	/// instead.
	/// </summary>
	private Vector3 FuzzyResult(Vector3 mf)
	{
		return new Vector3(Random.Range(-0.15f, 0.15f) + mf.x, 
						   Random.Range(-0.15f, 0.15f) + mf.y,
						   mf.z);
	}
	
	private Vector3 SlightlyFuzzyResult(Vector3 mf)
	{
		return new Vector3(Random.Range(-0.05f, 0.05f) + mf.x, 
						   Random.Range(-0.05f, 0.05f) + mf.y,
						   mf.z);
	}
	
	/// <summary>
	/// Each shuffle step reuses one target for card1 and qCard so the pair stays stacked, sends
	/// card2 and card3 to the other two slots, and schedules the next step 0.8 later. Across
	/// Shuffle2 to Shuffle5 the slots go: pair 1/3/2/1, card2 3/2/1/3, card3 2/1/3/2.
	/// </summary>
	private void Shuffle2()
	{
		theCalls.BlockTouchEvents();
		Animate("Cards","Interact");
		Animate("Hombre", "ModifiedInteract", false);
		Animate("ShufflingHands", "Interact", false);
		Vector3 mf = FuzzyResult(positionCard1+positionGame);
		CardMoveSound();
		card1MO.SetTargetPosition(mf, 0.5f);
		card1MO.Unsuspend();
		CardMoveSound();
		qCardMO.SetTargetPosition(mf, 0.5f);
		qCardMO.Unsuspend();
		CardMoveSound();
		card2MO.SetTargetPosition(FuzzyResult(positionCard3+positionGame), 0.5f);
		card2MO.Unsuspend();
		card3MO.SetTargetPosition(FuzzyResult(positionCard2+positionGame), 0.1f);
		card3MO.Unsuspend();
		Invoke("Shuffle3", 0.8f);
	}
	
	private void Shuffle3()
	{
		theCalls.BlockTouchEvents();
		Vector3 mf = FuzzyResult(positionCard3+positionGame);
		CardMoveSound();
		card1MO.SetTargetPosition(mf, 0.5f);
		card1MO.Unsuspend();
		CardMoveSound();
		qCardMO.SetTargetPosition(mf, 0.5f);
		qCardMO.Unsuspend();
		CardMoveSound();
		card2MO.SetTargetPosition(FuzzyResult(positionCard2+positionGame), 0.5f);
		card2MO.Unsuspend();
		card3MO.SetTargetPosition(FuzzyResult(positionCard1+positionGame), 0.1f);
		card3MO.Unsuspend();
		Invoke("Shuffle4", 0.8f);
	}
	
	private void Shuffle4()
	{
		theCalls.BlockTouchEvents();
		Vector3 mf = FuzzyResult(positionCard2+positionGame);
		CardMoveSound();
		card1MO.SetTargetPosition(mf, 0.5f);
		card1MO.Unsuspend();
		CardMoveSound();
		qCardMO.SetTargetPosition(mf, 0.5f);
		qCardMO.Unsuspend();
		CardMoveSound();
		card2MO.SetTargetPosition(FuzzyResult(positionCard1+positionGame), 0.5f);
		card2MO.Unsuspend();
		CardMoveSound();
		card3MO.SetTargetPosition(FuzzyResult(positionCard3+positionGame), 0.1f);
		card3MO.Unsuspend();
		Invoke("Shuffle5", 0.8f);
	}
	
	/// <summary>
	/// Uses the smaller jitter and leaves the pair in slot 1, the layout that stays in place when
	/// changedTune is set.
	/// </summary>
	private void Shuffle5()
	{
		theCalls.BlockTouchEvents();
		Vector3 mf = SlightlyFuzzyResult(positionCard1+positionGame);
		CardMoveSound();
		card1MO.SetTargetPosition(mf, 0.5f);
		card1MO.Unsuspend();
		CardMoveSound();
		qCardMO.SetTargetPosition(mf, 0.5f);
		qCardMO.Unsuspend();
		CardMoveSound();
		card2MO.SetTargetPosition(SlightlyFuzzyResult(positionCard3+positionGame), 0.5f);
		card2MO.Unsuspend();
		CardMoveSound();
		card3MO.SetTargetPosition(SlightlyFuzzyResult(positionCard2+positionGame), 0.1f);
		card3MO.Unsuspend();
		Invoke("Shuffle6", 0.8f);
	}
	
	private void Shuffle6()
	{
		theCalls.BlockTouchEvents();
		Animate("Mono","Idle");
		Animate("Hombre", "Idle");
		Animate("ShufflingHands", "Alt1", false);
		Animate("Hombre", "Idle", false);
		Animate("Cards","Idle");
		// Without changedTune, Shuffle7 runs after 1.1 and the music and organ changes wait until
		// 2.5 and 3.0. With changedTune, play stops here with the pair in slot 1,
		// shufflingFinished set and touch released at once.
		if(!GetFlag("changedTune"))
		{
			Invoke("Shuffle7", 1.1f);
			Invoke("TurnOnBGMusic", 2.5f);
			Invoke("TurnOffOrgan", 3.0f);
		}
		else
		{
			SetFlag("shufflingFinished", true);
			theCalls.UnblockTouchEvents();
			TurnOnBGMusic();
			Invoke("TurnOffOrgan", 0.5f);
		}
	}
	
	/// <summary>
	/// TurnOnBGMusic, TurnOffOrgan and the shuffle steps are called by name through Invoke, so
	/// renaming one breaks the chain at run time.
	/// </summary>
	private void TurnOnBGMusic()
	{
		theCalls.UndoDuckToSilence();
	}
	
	private void TurnOffOrgan()
	{
		Animate("Notes","Idle");
		Animate("Barrel", "Idle");
		theCalls.DeactivateSoundLoop("EvilSound");
		theCalls.DeactivateSoundLoop("GoodSound");
	}

	private void Shuffle7()
	{
		theCalls.BlockTouchEvents();
		Invoke("Deshuffle", 0.1f);
		Animate("Mono", "SecondModifiedInteract");
	}
	
	/// <summary>
	/// Moves the pair to slot 3 and card2 and card3 to slots 1 and 2. It then makes card1 the
	/// touchable card: card1 is targeted at qCard's current position, shown, and gets its collider
	/// enabled, while qCard is hidden and loses its collider. shufflingFinished is set right away,
	/// but touch stays blocked until StopDeshufflingAnim runs 1.0 later.
	/// </summary>
	private void Deshuffle()
	{
		theCalls.BlockTouchEvents();
		Animate("DeshufflingHands", "Interact", false);
		Invoke("StopDeshufflingAnim", 1.0f);
		Vector3 mf = SlightlyFuzzyResult(positionCard3+positionGame);
		CardMoveSound();
		card1MO.SetTargetPosition(mf, 0.1f);
		card1MO.Unsuspend();
		qCardMO.SetTargetPosition(mf, 0.1f);
		qCardMO.Unsuspend();
		card2MO.SetTargetPosition(positionCard1+positionGame, 0.1f);
		card2MO.Unsuspend();
		card3MO.SetTargetPosition(positionCard2+positionGame, 0.1f);
		card3MO.Unsuspend();
		
		Vector3 qCardPos = qCardMO.GetPosition();
		card1MO.SetTargetPosition(qCardPos, true);
		card1MO.MakeVisible();
		qCardMO.MakeInvisible(true);
		card1Col.enabled = true;
		qCardCol.enabled = false;
		card1MO.Unsuspend();
		qCardMO.Unsuspend();
		
		SetFlag("shufflingFinished", true);
	}
	
	private void StopDeshufflingAnim()
	{
		Animate("DeshufflingHands", "Alt1", false);
		theCalls.UnblockTouchEvents();
	}
	
	/// <summary>
	/// Lifts MG to the parked height over 2.5 and calls EndGame after 2.0; EndGame still runs if MG
	/// or its MoveObject is missing.
	/// </summary>
	public void InvokeEndGame()
	{
		GameObject mg = GameObject.Find("MG");
		if(mg!=null)
		{
			MoveObject mgMO = mg.GetComponent<MoveObject>();
			if(mgMO!=null)
			{
				mgMO.SetTargetPosition(new Vector3(-4.11f, 15.0f, 22.0f), 2.5f);
				mgMO.Unsuspend();
			}
		}
		Invoke("EndGame", 2.0f);
	}
	
	/// <summary>
	/// Only guess 1 while changedTune is set wins: card1 is hidden and monoShame and
	/// justSolvedShame are set. Every other guess sets lost3Card. Either way EndGame runs about 4.0
	/// later, 2.0 here plus 2.0 in InvokeEndGame.
	/// </summary>
	public void Tipp(int no)
	{
		if(no==1 && GetFlag("changedTune"))
		{
			card1MO.MakeInvisible(true);
			SetFlag("monoShame", true);
			SetFlag("justSolvedShame", true);
			SetFlag("lost3Card", false);
		}else
		{
			SetFlag("lost3Card", true);
		}
		Animate("Mono","Idle");
		Invoke("InvokeEndGame", 2.0f);
	}
	
	private void TurnCardsAround()
	{
		card1MO.SetTargetRotation(sideUp, true);
		card1MO.Unsuspend();
		card2MO.SetTargetRotation(sideUp, true);
		card2MO.Unsuspend();
		card3MO.SetTargetRotation(sideUp, true);
		card3MO.Unsuspend();
		qCardMO.SetTargetRotation(sideUp, true);
		qCardMO.Unsuspend();
	}
	
	/// <summary>
	/// Restores the starting layout: cards parked and face up, qCard visible and touchable in slot
	/// 2, card1 hidden and without its collider. Clearing shufflingFinished makes further card
	/// touches do nothing; tippedAlready is left unchanged.
	/// </summary>
	private void EndGame()
	{
		SetFlag("shufflingFinished", false);
		card1MO.SetTargetPosition(positionCard2+positionGameParked);
		card1MO.MakeInvisible(true);
		card1MO.Unsuspend();
		card2MO.SetTargetPosition(positionCard1+positionGameParked);
		card2MO.Unsuspend();
		card3MO.SetTargetPosition(positionCard3+positionGameParked);
		card3MO.Unsuspend();
		qCardMO.SetTargetPosition(positionCard2+positionGameParked);
		qCardMO.MakeVisible();
		qCardMO.Unsuspend();
		card1Col.enabled = false;
		qCardCol.enabled = true;
		TurnCardsAround();
		DoEndDialogue();
	}
	
	/// <summary>
	/// The first loss sets complainedOfCheating and plays the long sequence, later losses without
	/// changedTune replay only the clue, and a loss with changedTune shows just 1890. A win
	/// animates Hombre, hides the table group and ends with 1897.
	/// </summary>
	private void DoEndDialogue()
	{
		if(GetFlag("lost3Card"))
		{	
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(1890);
			if(!GetFlag("complainedOfCheating"))
			{
				SetFlag("complainedOfCheating", true);
				QueueDisplayStringWithNumber(4625);
				QueueDisplayStringWithNumber(4626);
				QueueDisplayStringWithNumber(4627);
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("Right");
				QueueWait(0.2f);
				QueueDisplayStringWithNumber(4628);
				QueueWait(0.2f);
				QueueInvokeInThisObject("MonoClueDance");
				QueueWait(4.5f);
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(4630);
			}else if(!GetFlag("changedTune"))
			{
				QueueDisplayStringWithNumber(1892);
				QueueAnimationForProtagonist("Right");
				QueueWait(0.2f);
				QueueDisplayStringWithNumber(4628);
				QueueWait(0.2f);
				QueueInvokeInThisObject("MonoClueDance");
				QueueWait(4.5f);
				QueueDisplayStringWithNumber(4629);
			}
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(1893);
			QueueAnimationWithNameForObjectName("ModifiedTalk", "Hombre");
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(1894);
			QueueDisplayStringWithNumber(1895);
			QueueAnimationWithNameForObjectName("SecondModifiedTalk", "Hombre");
			QueueWait(0.2f);
			QueueInvokeInThisObject("HideHombre");
			QueueDisplayStringWithNumber(1896);
			QueueWait(2.0f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(1897);
			QueueUnblockTouchEvent();
		}
	}
	
	/// <summary>
	/// The queue invokes this method by name, so it must keep its name.
	/// </summary>
	private void MonoClueDance()
	{
		Animate("Mono", "Interact");
		Animate("Mono", "ModifiedInteract");
	}
	
	/// <summary>
	/// The colliders are disabled before the fades start; Mono fades 0.5 after Hombre and Cards.
	/// </summary>
	private void HideHombre()
	{
		theCalls.DisableCollider("Hombre");
		theCalls.DisableCollider("Cards");
		theCalls.DisableCollider("Mono");
		theCalls.FadeOutObject("Hombre");
		theCalls.FadeOutObject("Cards");
		Invoke("HideMono", 0.5f);
	}
	
	private void HideMono()
	{
		theCalls.FadeOutObject("Mono");
	}
}
