/*
 * Runs the 'Fat' conversation. Examining shows one line, and interacting calls DoDialogue.
 * DoDialogue blocks touch and sets 'metFat'. It then works out the mood string from the 'fatMood'
 * setting and queues one of four dialogue roots for it. A mood other than angry, generous or calm
 * falls to the last root and reports an achievement. Sebastian's remark adds a third line whenever
 * the stored mood is not 'generous'.
 */
using UnityEngine;

public class ChinaTownFatScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2933);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		DoDialogue();
	}

	public void DoDialogue()
	{
		QueueBlockTouchEvent();
		SetFlag("metFat", true);
		MoveNellyToPosition(new Vector3(7.9f, -3.88f, 21.9f));
		QueueAnimationForProtagonist("RightDownward");
		string empty = string.Empty;
		// An override flag is used once and takes the stored mood as it is. After the first
		// meeting, the background's ChinaTownBG.DetermineFatMood(true) is called before 'fatMood'
		// is read. If the background or its component is missing, the mood stays string.Empty,
		// which matches no named mood and reaches the last branch.
		if (GetFlag("overrideFatsMood"))
		{
			SetFlag("overrideFatsMood", false);
			empty = GetSettingsString("fatMood");
		}
		else if (GetFlag("fatsMoodDeterminedBefore"))
		{
			GameObject gameObject = theCalls.FindBackgroundObject();
			if ((bool)gameObject)
			{
				ChinaTownBG component = gameObject.GetComponent<ChinaTownBG>();
				if ((bool)component)
				{
					component.DetermineFatMood(true);
					empty = GetSettingsString("fatMood");
				}
			}
		}
		else
		{
			empty = GetSettingsString("fatMood");
		}
		QueueUnblockTouchEvent();
		if (empty.Equals("angry"))
		{
			string settingsString = theCalls.GetSettingsString("currentCandle");
			// An angry mood with 'Saffron Vapour Candle' placed uses its own dialogue root.
			if (settingsString.Equals("Saffron Vapour Candle"))
			{
				QueueDoDialogue("dFat_really_angry_root");
			}
			else
			{
				QueueDoDialogue("dFat_angry_root");
			}
		}
		else if (empty.Equals("generous"))
		{
			QueueAnimationWithNameForObjectName("Alt2", "Fat");
			QueueDoDialogue("dFat_generous_root");
		}
		else if (empty.Equals("calm"))
		{
			QueueDoDialogue("dFat_calm_root");
		}
		else
		{
			// This achievement is queued each time this branch runs.
			QueueReportAchievement("Mood Swings");
			QueueDoDialogue("dFat_emo_root");
		}
	}

	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4654);
		QueueDisplayStringWithNumber(4655);
		if (!GetSettingsString("fatMood").Equals("generous"))
		{
			QueueDisplayStringWithNumber(4656);
		}
	}
}
