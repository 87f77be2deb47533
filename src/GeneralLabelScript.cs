/*
 * Base of the six cask scripts, running the label-matching puzzle. Each cask's label is stored as
 * the setting "<barrelName>CaskLabel", holding "Label 1" to "Label 6", and one of six named label
 * objects per cask shows it. Using a label item on a cask swaps it in and then checks all six
 * casks, while collecting returns the label to the inventory. Setting changes run as queued
 * invocations, so they happen after the walking and animation queued before them.
 */
using UnityEngine;

public class GeneralLabelScript : ObjectInteractive {
	
	/// <summary>
	/// Set in each subclass's Start; it prefixes the settings key and the label object names.
	/// </summary>
	public string barrelName = string.Empty;
	/// <summary>
	/// The spot walked to before working on the cask; interactDirection is the animation played
	/// there.
	/// </summary>
	public Vector3 interactPos = Vector3.zero;
	public string interactDirection = string.Empty;
	
	public void ReadLabel() {
		GameObject labelObj = theCalls.GameObjectFind(CurrentLabelOnBarrel(barrelName));
		// Only a label object that is found and has its renderer enabled produces a line.
		if(labelObj != null && labelObj.GetComponent<Renderer>().enabled) {
			string labelName = GetSettingsString(barrelName+"CaskLabel");
			if(!string.IsNullOrEmpty(labelName)) {
				// The string numbers do not follow label order: Labels 3 and 4 use 4504 and 4505,
				// and Labels 5 and 6 use 4502 and 4503.
				if(labelName.Equals("Label 1")) {
					QueueDisplayStringWithNumber(4500);
				} else if(labelName.Equals("Label 2")) {
					QueueDisplayStringWithNumber(4501);
				} else if(labelName.Equals("Label 3")) {
					QueueDisplayStringWithNumber(4504);
				} else if(labelName.Equals("Label 4")) {
					QueueDisplayStringWithNumber(4505);
				} else if(labelName.Equals("Label 5")) {
					QueueDisplayStringWithNumber(4502);
				} else if(labelName.Equals("Label 6")) {
					QueueDisplayStringWithNumber(4503);
				}
			} // if string is not empty
		} // label is visible
	} // ReadLabel()
	
	public string CurrentLabelOnBarrel(string barrel) {
		// Needs the exact "Label N" text: "Label 3" on "Brown" gives "Brown Label Souse", and an
		// unset or other value gives an empty string.
		string prefLabel = GetSettingsString(barrel+"CaskLabel");
		if(!string.IsNullOrEmpty(prefLabel)) {
			if(prefLabel.Equals("Label 1")) {
				return barrel+" Label Sour";
			} else if(prefLabel.Equals("Label 2")) {
				return barrel+" Label Tipple";
			} else if(prefLabel.Equals("Label 3")) {
				return barrel+" Label Souse";
			} else if(prefLabel.Equals("Label 4")) {
				return barrel+" Label Caustic";
			} else if(prefLabel.Equals("Label 5")) {
				return barrel+" Label Ale";
			} else if(prefLabel.Equals("Label 6")) {
				return barrel+" Label Green";
			}
		}
		return string.Empty;
	}
	
	public void CollectLabel() {
		// Works only while the cask shows a rendered label; the removal is queued as CollectAgain,
		// so it happens after the walk and animation.
		GameObject labelObj = theCalls.GameObjectFind(CurrentLabelOnBarrel(barrelName));
		if(labelObj != null && labelObj.GetComponent<Renderer>().enabled) {
			MoveNellyToPosition(interactPos, true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist(interactDirection);
			QueueDisplayStringWithNumber(3756);
			QueueHalflongInteractAnimation();
			QueueInvokeInThisObject("CollectAgain");
			QueueIdleAnimation();
			QueueUnblockTouchEvent();
		}
	}
	
	/// <summary>
	/// The same queued sequence without the touch block; the label-object scripts call this
	/// overload.
	/// </summary>
	public void CollectLabel(string labelName) {
		GameObject labelObj = theCalls.GameObjectFind(CurrentLabelOnBarrel(barrelName));
		if(labelObj != null && labelObj.GetComponent<Renderer>().enabled) {
			MoveNellyToPosition(interactPos, true);
			QueueAnimationForProtagonist(interactDirection);
			QueueDisplayStringWithNumber(3756);
			QueueHalflongInteractAnimation();
			QueueInvokeInThisObject("CollectAgain");
			QueueIdleAnimation();
		}
	}

	/// <summary>
	/// The setting is read before it is cleared because CollectToInventory needs the label name;
	/// once emptied, CheckBarrels and CurrentLabelOnBarrel treat the cask as unlabelled.
	/// </summary>
	void CollectAgain() {
		string prefLabel = GetSettingsString(barrelName+"CaskLabel");
		MakeAllLabelsInvisible(barrelName);
		CollectToInventory(prefLabel);
		SetSettingsString(barrelName+"CaskLabel", string.Empty);
	}
	
	/// <summary>
	/// Runs from the queue after a label is placed, and stops with no message while any cask is
	/// unlabelled. The digits needed are Black 1, Red 2, Brown 3, Yellow 4, Blue 5 and Green 6, and
	/// each of the six tests adds to exactly one counter.
	/// </summary>
	void CheckBarrels() {
		int cntS = 0;
		int cntF = 0;
		string prefLabel = GetSettingsString("BlackCaskLabel");
		if(string.IsNullOrEmpty(prefLabel)) { return; }
		string prefLabel2 = GetSettingsString("GreenCaskLabel");
		if(string.IsNullOrEmpty(prefLabel2)) { return; }
		string prefLabel3 = GetSettingsString("YellowCaskLabel");
		if(string.IsNullOrEmpty(prefLabel3)) { return; }
		string prefLabel4 = GetSettingsString("BrownCaskLabel");
		if(string.IsNullOrEmpty(prefLabel4)) { return; }
		string prefLabel5 = GetSettingsString("BlueCaskLabel");
		if(string.IsNullOrEmpty(prefLabel5)) { return; }
		string prefLabel6 = GetSettingsString("RedCaskLabel");
		if(string.IsNullOrEmpty(prefLabel6)) { return; }
		if(prefLabel2.Contains("6")) {
			cntS++;
		} else {
			cntF++;
		}
		if(prefLabel.Contains("1")) {
			cntS++;
		} else {
			cntF++;
		}
		if(prefLabel4.Contains("3")) {
			cntS++;
		} else {
			cntF++;
		}
		if(prefLabel6.Contains("2")) {
			cntS++;
		} else {
			cntF++;
		}
		if(prefLabel3.Contains("4")) {
			cntS++;
		} else {
			cntF++;
		}
		if(prefLabel5.Contains("5")) {
			cntS++;
		} else {
			cntF++;
		}
		// Any mismatch shows one line; with all six right, labelSolved is set and level 18 loads,
		// and from then on the label scripts refuse further collecting.
		if((cntS+cntF) == 6) {
			if(cntF > 0) {
				QueueDisplayStringWithNumber(3750);
			} else {
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(3748);
				QueueDisplayStringWithNumber(3749);
				QueueSetFlag("labelSolved", true);
				QueueLevelLoad(18);
			}
		}
	}
	
	public override void InteractInventory( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		// Any active item whose name contains "label", in any letter case, is accepted; other
		// items get a refusal line.
		if(activeInventory.IndexOf("label", System.StringComparison.OrdinalIgnoreCase) >= 0) {
			MoveNellyToPosition(interactPos, true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist(interactDirection);
			QueueHalflongInteractAnimation();
			// A label already on the cask goes back to the inventory before the new one is placed.
			string prefLabel = GetSettingsString(barrelName+"CaskLabel");
			if(!prefLabel.Equals(string.Empty)) {
				CollectToInventory(prefLabel);
			}
			// labelNo stays 0 when the item object or its ObjectInteractive is missing; then no
			// label is placed, but the barrel check still runs.
			int labelNo = 0;
			GameObject itemObj = theCalls.GameObjectFind(activeInventory);
			if(itemObj != null) {
				ObjectInteractive item = itemObj.GetComponent<ObjectInteractive>();
				if(item != null) {
					labelNo = item.LocalizedNameNo;
				}
			}
			if(labelNo != 0) {
				GameObject barrelObj = theCalls.GameObjectFind(CurrentLabelOnBarrel(barrelName));
				if(barrelObj != null) {
					ObjectInteractive oInt = barrelObj.GetComponent<ObjectInteractive>();
					if(oInt != null) {
						oInt.LocalizedNameNo = labelNo;
					}
				}
				QueueInvokeInThisObject("LabelOnBarrel");
			}
			QueueIdleAnimation();
			QueueInvokeInThisObject("CheckBarrels");
			QueueUnblockTouchEvent();
		} else {
			QueueDisplayStringWithNumber(3755);
		}
	}

	public void LabelOnBarrel() {
		// The active item is read before the selection is reset, and its name, for example "Label
		// 2", becomes the stored setting.
		string activeInventory = GetActiveInventory();
		SwitchLabelsForCask(barrelName, activeInventory);
		SetSettingsString(barrelName+"CaskLabel", activeInventory);
		ResetActiveItemInInventory();
		RemoveFromInventory(activeInventory);
	}
	
	public void SwitchLabelsForCask(string cask, string prefLabel) {
		MakeAllLabelsInvisible(cask);
		MakeLabelVisible(cask, prefLabel);
	}
	
	public void MakeAllLabelsInvisible(string cask) {
		MakeInvisible(cask+" Label Sour", true);
		MakeInvisible(cask+" Label Tipple", true);
		MakeInvisible(cask+" Label Souse", true);
		MakeInvisible(cask+" Label Caustic", true);
		MakeInvisible(cask+" Label Ale", true);
		MakeInvisible(cask+" Label Green", true);
	}
	
	/// <summary>
	/// Takes the first digit from 1 to 6 found in prefLabel, so "Label 5" on "Blue" shows "Blue
	/// Label Ale".
	/// </summary>
	public void MakeLabelVisible(string cask, string prefLabel) {
		if(!string.IsNullOrEmpty(cask) && !string.IsNullOrEmpty(prefLabel)) {
			string objName = cask;
			objName += " Label ";
			if(prefLabel.IndexOf('1') >= 0) {
				objName += "Sour";
			} else if(prefLabel.IndexOf('2') >= 0) {
				objName += "Tipple";
			} else if(prefLabel.IndexOf('3') >= 0) {
				objName += "Souse";
			} else if(prefLabel.IndexOf('4') >= 0) {
				objName += "Caustic";
			} else if(prefLabel.IndexOf('5') >= 0) {
				objName += "Ale";
			} else if(prefLabel.IndexOf('6') >= 0) {
				objName += "Green";
			}
			MakeVisible(objName);
		}
	}
}
