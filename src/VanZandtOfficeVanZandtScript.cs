/*
 * Handles Van Zandt: the name quip, talking, the candle sale for coins and a timed candle chain.
 * Interact starts dialogue or only walks Nelly over. The choice rests on the state where
 * "gameMellyWon" is set and "gameZandtWon" is not, and on LeftCandle's animation state.
 * TurnOffCandle starts a chain of Unity Invoke timers: ZandtLightCandle, then TurnOnCandle, then
 * ZandtStatic, then MoveCandle. candleStuffGoingOn stays true until ZandtStatic clears it. Nelly's
 * target spot comes from the background script's inFrontOfVZ when that lookup succeeds.
 */
using UnityEngine;

public class VanZandtOfficeVanZandtScript : ObjectInteractive
{
	/// <summary>
	/// True from TurnOffCandle until ZandtStatic. While it is set, Examine skips the quip and
	/// Interact skips the dialogue branch.
	/// </summary>
	private bool candleStuffGoingOn;

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2783);
		
		// The quip plays only once, because madeNameQuip is set directly rather than queued.
		if (GetFlag("madeNameQuip") == false && !candleStuffGoingOn)
		{
			QueueDisplayStringWithNumber(2784);
			QueueDisplayStringWithNumber(2785);
			SetFlag("madeNameQuip", true);			
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Fallback spot in front of Van Zandt, replaced by inFrontOfVZ when the background script
		// is found.
		Vector3 	infrontPosition = new Vector3(0.1f, -5.18f, 21.0f);
		
		VanZandtOfficeBG goat = (VanZandtOfficeBG)theCalls.FindBackgroundClassInteractive();
		if(goat)
		{
			infrontPosition = goat.inFrontOfVZ;
		}
		
		// Copies setGameMelly into gameMelly on each interact. Nothing here clears it.
		if (GetFlag("setGameMelly") == true)
			SetFlag("gameMelly", true);
		
		bool 		wonMel = GetFlag("gameMellyWon");
		bool		wonZan = GetFlag("gameZandtWon");
				
		// Example: wonMel=true and wonZan=false gives true, while both true or both false give
		// false.
		bool		gameEnter = (wonMel && !wonZan);
		
		
		
		bool		pastAnimation = false;
		if(gameEnter)
		{
			GameObject candleOb = theCalls.GameObjectFind("LeftCandle");
			
			if(candleOb)
			{
				AnimationPicker	ii = candleOb.GetComponent<AnimationPicker>();
				
				if(ii != null)
				{
					// LeftCandle sitting in Interact in this state marks the candle sequence as
					// already played, which blocks the dialogue branch below.
					if(ii.GetActiveState() == AnimationPicker.AnimState.Interact)
					   pastAnimation = true;
				}
			}
		}
				
		// With lightingCandle set in that state, Nelly only says one line instead of starting
		// dialogue.
		if(gameEnter && GetFlag("lightingCandle"))
		{
			MoveNellyToPosition(infrontPosition, true);
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(2786);

		}
		else if (!candleStuffGoingOn && !pastAnimation)
		{	
			MoveNellyToPosition(infrontPosition, true);
			QueueAnimationForProtagonist("RightUpward");
		
			GameObject mainScriptOb = theCalls.FindBackgroundObject();
			
			if (mainScriptOb != null)
			{
				VanZandtOfficeBG mainScript = mainScriptOb.GetComponent(typeof(VanZandtOfficeBG)) as VanZandtOfficeBG;
				
				if (mainScript != null)
				{
					
					// The background door timer is stopped before the dialogue is queued.
					mainScript.stopDoorTimer = true;
				}
				
			}
			
			QueueDoDialogue("dZandt_root", 1);
		}
		else if (GetFlag("doorTimer") == false)
		{	
			MoveNellyToPosition(infrontPosition, false);
			QueueAnimationForProtagonist("RightUpward");
		}
		else
		{
			MoveNellyToPosition(infrontPosition, false);
			QueueAnimationForProtagonist("RightUpward");
		}
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Only the two coin items are accepted; any other item gets one refusal string.
		if (activeInventory.Equals("Coins") || activeInventory.Equals("Coins Six"))
		{
			if (GetFlag("knowsCandlePrice") == false)
			{
				QueueDisplayStringWithNumber(2787);
			}
			else
			{
				// Example: 3 coins gives a two-line reply, and 6 coins or a set coinsBCollected
				// runs the sale. Any other count, such as 0, shows nothing.
				int i = GetValueForSetting("coinsHas");
				
				if (i == 3)
				{
					QueueDisplayStringWithNumber(2788);
					QueueDisplayStringWithNumber(2789);
				}
				else if (i == 6 || (GetFlag("coinsBCollected") == true && GetFlag("coinsBCollected") == true))
				{
					Vector3 	infrontPosition = new Vector3(0.1f, -5.18f, 21.0f);
					
					VanZandtOfficeBG goat = (VanZandtOfficeBG)theCalls.FindBackgroundClassInteractive();
					if(goat)
					{
						infrontPosition = goat.inFrontOfVZ;
					}
					
					MoveNellyToPosition(infrontPosition, true);					
					QueueBlockTouchEvent();
					QueueAnimationForProtagonist("RightUpward");
					QueueDisplayStringWithNumber(2790);
					QueueAnimationWithNameForObjectName("Idle", "Zandt");
					QueueWait(0.1F);
					// The two give calls share every argument except the second position, which
					// moves from (4.85, -4.36, 21.0) to (4.55, -5.25, 21.5) in the second call.
					QueueGeneralGive("Zandt", "Nelly", "ModifiedInteract", "Interact", 0.9F,
						new Vector3(4.852674F,-4.35722F,21.0F), new Vector3(4.852674F,-4.35722F,21.0F), 0.883F,
						"Upward", "Upward");
					QueueDisplayStringWithNumber(2791);
					QueueAnimationWithNameForObjectName("Idle", "Zandt");
					QueueWait(1.0F);
					QueueDisplayStringWithNumber(2792);
					QueueDisplayStringWithNumber(2793);
					QueueWait(0.2F);
					QueueGeneralGive("Zandt", "Nelly", "ModifiedInteract", "Interact", 0.9F,
						new Vector3(4.852674F,-4.35722F,21.0F), new Vector3(4.552556F,-5.254696F,21.5F), 0.883F,
						           "Upward", "Upward");
					QueueWait(0.5F);
					QueueAnimationForProtagonist("Downward");
					// Coins Six is removed through theCalls' queue and the Package is collected.
					// gotCandles is then set through the queue as well.
					theCalls.QueueRemoveFromInventory("Coins Six");
					CollectToInventory("Package");
					QueueSetFlag("gotCandles", true);
					QueueDisplayStringWithNumber(2794);
					
					QueueUnblockTouchEvent();
				}
			}
		}
		else
		{
			QueueDisplayStringWithNumber(2795);
		}
	}
	
	/// <summary>
	/// Only sets theGui.ReReadTexture to true.
	/// </summary>
	public void ReloadZandt()
	{
		theGui.ReReadTexture = true;
	}
	
	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4649);
		QueueDisplayStringWithNumber(4650);
		QueueDisplayStringWithNumber(4651);
	}
	
	/// <summary>
	/// Starts the candle chain: both candles animate now, SaveCandle2 returns LeftCandle to Idle
	/// after 1.5 s, and ZandtLightCandle runs after 2 s.
	/// </summary>
	public void TurnOffCandle()
	{
		candleStuffGoingOn = true;
		Animate("Candle", "ModifiedInteract");
		Animate("LeftCandle", "Interact");
		
		Invoke("ZandtLightCandle", 2.0F);
		Invoke("SaveCandle2", 1.5F);
	}
	
	public void SaveCandle2()
	{
		Animate("LeftCandle", "Idle");
	}
	
	public void ZandtLightCandle()
	{
		// Repeats Interact's game-state test, but checks the Candle object for ModifiedInteract,
		// the state TurnOffCandle gave it.
		bool 		wonMel = GetFlag("gameMellyWon");
		bool		wonZan = GetFlag("gameZandtWon");
		
		bool		gameEnter = (wonMel && !wonZan);
		
		bool		pastAnimation = false;
		if(gameEnter)
		{
			GameObject candleOb = theCalls.GameObjectFind("Candle");
			
			if(candleOb)
			{
				AnimationPicker	ii = candleOb.GetComponent<AnimationPicker>();
				
				if(ii != null)
				{
					if(ii.GetActiveState() == AnimationPicker.AnimState.ModifiedInteract)
					   pastAnimation = true;
				}
			}
		}
		
		// Without a match the chain stops here, and candleStuffGoingOn is cleared only by
		// ZandtStatic.
		if(pastAnimation)
		{
			Animate("Zandt", "Interact");
			// Timing: TurnOnCandle fires 4.2 s later and ZandtStatic 0.4 s after that, about 6.6 s
			// after TurnOffCandle.
			Invoke("TurnOnCandle", 4.2F);
		}
	}
	
	public void TurnOnCandle()
	{
		Invoke("ZandtStatic", 0.4F);
	}
	
	public void ZandtStatic()
	{
		candleStuffGoingOn = false;
		
		Animate("Zandt", "Static");
		// doorTimer is cleared directly, not through the queue.
		SetFlag("doorTimer", false);
		
		GameObject candleOb = theCalls.GameObjectFind("LeftCandle");
		if(candleOb)
		{
			AnimationPicker	ii = candleOb.GetComponent<AnimationPicker>();
			
			if(ii != null)
			{
				// MoveCandle checks the state again 1 s later and animates Candle only if
				// LeftCandle is still in Interact then.
				if(ii.GetActiveState() == AnimationPicker.AnimState.Interact)
				   Invoke("MoveCandle", 1.0F);
			}
		}
	}
	
	public void MoveCandle()
	{
		GameObject candleOb = theCalls.GameObjectFind("LeftCandle");
		if(candleOb)
		{
			AnimationPicker	ii = candleOb.GetComponent<AnimationPicker>();
			
			if(ii != null)
			{
				if(ii.GetActiveState() == AnimationPicker.AnimState.Interact)
					DoAnimationForObject("Interact", "Candle");
			}
		}
	}
}
