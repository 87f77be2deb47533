/*
 * On scene start the cellar restores each cask's saved label from settings and shows only the
 * label object that matches it; RoomLoad puts the protagonist at the cellar entry point. The label
 * helpers use the same name mapping as GeneralLabelScript.
 */
using UnityEngine;

public class CellarBG : BackgroundClassInteractive {

	void Start () {
		bool[] foundNumbers = new bool[7];
		for(int i = 0; i < foundNumbers.Length; i++) {
			foundNumbers[i] = false;
		}
		int caskNumber = 0;
		// Each cask's label is kept in the setting "<colour>CaskLabel"; an empty value leaves that
		// cask's label objects as the scene has them.
		string label = GetSettingsString("BlackCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Black", label);
			// Values are expected in the "Label N" form: "Label 4".Substring(6) gives "4", so
			// foundNumbers[4] becomes true.
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
		label = GetSettingsString("GreenCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Green", label);
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
		label = GetSettingsString("YellowCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Yellow", label);
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
		label = GetSettingsString("BrownCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Brown", label);
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
		label = GetSettingsString("BlueCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Blue", label);
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
		label = GetSettingsString("RedCaskLabel");
		if(!string.IsNullOrEmpty(label)) {
			SwitchLabelsForCask("Red", label);
			if(int.TryParse(label.Substring(6), out caskNumber)) {
				foundNumbers[caskNumber] = true;
			}
		}
	}
	
	/// <summary>
	/// Hiding all six first leaves at most one label object shown for the cask afterwards.
	/// </summary>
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
	
	public void MakeLabelVisible(string cask, string prefLabel) {
		if(!string.IsNullOrEmpty(cask) && !string.IsNullOrEmpty(prefLabel)) {
			string objName = cask;
			objName += " Label ";
			// The first digit found, counting from 1 upward, wins: ("Red", "Label 2") becomes "Red
			// Label Tipple"; with no digit from 1 to 6, the bare "<cask> Label " name is passed
			// on.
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
	
	public override void RoomLoad() {
		MoveNellyToPosition(new Vector3(-1.302449f, -5.0f, 21.99f), true);
	}
}
