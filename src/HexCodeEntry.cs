/*
 * Manages a row of input fields for entering a code. Each field can be limited to hex characters
 * and to a set length, and text past that length spills into the next field, which is then
 * selected. Every change requests validation, which Update runs once on the next frame to set
 * whether the continue button can be pressed. Pressing it joins all fields in order. If the Serial
 * check accepts the code, it is stored under cpw and level 0 loads, unless the tooLong preference
 * set overtime.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HexCodeEntry : MonoBehaviour {
	bool overtime;
	bool validate;

	[System.Serializable]
	public class HexCodeEntryInput
	{
		public InputField Entry;
		public int chars;
		public bool RequireHex;
		
		HexCodeEntry parent;
		string lastValidEntry = string.Empty;

		internal	void		RegisterCallback(HexCodeEntry parentIn)
		{
			parent = parentIn;
			if (Entry)
				Entry.onValueChanged.AddListener (ValueChanged);
		}


		void ValueChanged(string s)
		{
			if (parent)
				parent.ValidateNextFrame ();

			if (Entry && s != lastValidEntry)
			{
				if (RequireHex)
				{
					// Non-empty text that isn't only hex digits and dashes is reverted to the last
					// accepted text. Setting Entry.text fires this handler again with that text,
					// which the inequality test above then ignores.
					if (s.Length > 0 && !System.Text.RegularExpressions.Regex.IsMatch(s, @"\A\b[0-9a-fA-F-]+\b\Z"))
					{
						Entry.text = lastValidEntry;
						return;
					}
					else if (s == lastValidEntry)
						return;
				}


				// For example, with chars 4, typing "AB12C" keeps "AB12" in this field and passes
				// "C" to the next one.
				if (chars > 0 && s.Length > chars)
				{
					string a = s.Substring (0, chars); 
					string b = s.Substring (chars);
					lastValidEntry = a;
					

					Entry.text = a;

					if (parent != null)
						parent.PassOnEntry (this, b);
				}
				else
				{
					lastValidEntry = s;
				}
			}
		}
		
		
		internal bool IsValid()
		{
			return true;
		}
	}

	
	void ValidateNextFrame()
	{
		validate = true;
	}

	void PassOnEntry(HexCodeEntryInput hexCodeEntryInput, string extras)
	{
		// Spaces are dropped. If nothing remains, or this is the last field, the overflow is
		// discarded.
		extras = extras.Replace (" ", string.Empty);
		if (extras.Length < 1)
			return;

		HexCodeEntryInput next = null;
		bool found = false;
		for (int i=0; i<EntryElements.Length; i++)
		{
			if (found)
			{
				next = EntryElements[i];
				break;
			}
			else if (EntryElements[i] == hexCodeEntryInput)
			{
				found = true;
			}
		}

		if (next != null && next.Entry)
		{
			next.Entry.text = extras;
			next.Entry.Select();
		}
	}

	public HexCodeEntryInput[] EntryElements;
	public Button ContinuePress;




	void Update () {

		if (validate)
		{
			Validate();
			validate = false;
		}
		
	}
	void Validate () {
		bool validated = true;
		foreach (var p in EntryElements)
			if (!p.IsValid())
				validated = false;
		
		if (ContinuePress)
			ContinuePress.interactable = validated;
	}
	void Start () {
		
		// When tooLong is 1 and Texter exists, overtime is set: a correct code is still stored,
		// but no level loads.
		if(PlayerPrefs.GetInt("tooLong", 0) == 1)
		{
			GameObject tastBuk = GameObject.Find("Texter");
			
			if(tastBuk)
			{
				tastBuk.GetComponent<Text>().enabled = true;
				overtime = true;
			}
		}

		
		foreach (var p in EntryElements)
			p.RegisterCallback (this);
		
		
		if (ContinuePress)
		{
			ContinuePress.interactable = false;
			ContinuePress.onClick.AddListener (ContinuePressed);
		}
		Validate ();




	}

	protected  void   Awake()
	{
		NCGUI.SetPullTabsActiveState(false);
	}

	void ContinuePressed()
	{
		string code = string.Empty;
		foreach (var p in EntryElements)
			code += p.Entry.text;

		Serial newS = new Serial("SERIAL_KEY_PLACEHOLDER");
		
		if(newS.Check(code))
		{
			PlayerPrefs.SetString("cpw", code);
			
			if(!overtime)
				PersistentScript.LoadTheLevel(0);
		}
	}
	

}
