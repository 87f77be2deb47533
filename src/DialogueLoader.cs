/*
 * Stores parsed dialogue and works out which topic options are offered. DialogueLine holds one
 * line's text per language and its command lists. DialogueChunk groups lines with the topic
 * numbers it turns on or off, either always or under a condition string. DialoguePlan maps chunk
 * numbers to chunks and computes the enabled topics, at start and after each chunk, by merging its
 * defaults with preference lists and flags read from PersistentScript. GetEndTopicsForChunkNo
 * builds on the list that the previous start or end call saved in currentlyEnabled, so the start
 * topics should be computed first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class DialogueChunk
{
	/// <summary>
	/// Lines in play order; GetNextInstruction walks them through indexOfCurrentInstruction.
	/// </summary>
	List<DialogueLine> theInstructions= new List<DialogueLine>();
	/// <summary>
	/// Next position to hand out, starting at 0. Nothing here resets it, so once it reaches the
	/// line count every later GetNextInstruction call returns null.
	/// </summary>
	private int indexOfCurrentInstruction;
	/// <summary>
	/// Chunk numbers that may follow this one; SetPossibleNextTopicsAsInt replaces the whole list
	/// reference.
	/// </summary>
	List<int> possibleNextTopicsAsInt= new List<int>();
	private List<int> optionsToTurnOff= new List<int>();
	private List<int> optionsToTurnOn= new List<int>();

	/// <summary>
	/// Keyed by condition string, valued by topic number, so each condition maps to one topic.
	/// Adding a second topic under the same condition replaces the first.
	/// </summary>
	private Dictionary<string,int> conditionalOptionsToTurnOff= new Dictionary<string, int>();
	private Dictionary<string,int> conditionalOptionsToTurnOn= new Dictionary<string, int>();
	public bool FirstItemOfDiscussion;

	public int ChunkNo
	{
		get;
		set;
	}
        public string Name
	{
		get;
		set;
	}

	
	/// <summary>
	/// Inserts the pair, or overwrites the topic already stored for that condition.
	/// </summary>
	public void AddToConditionalOptionsToTurnOn(KeyValuePair<string,int> pair)
	{
		if(!conditionalOptionsToTurnOn.ContainsKey(pair.Key))
		{
			conditionalOptionsToTurnOn.Add (pair.Key, pair.Value);
		}
		else
		{
			conditionalOptionsToTurnOn[pair.Key]=pair.Value;
		}
	}
	
	public void AddToConditionalOptionsToTurnOff(KeyValuePair<string,int>pair)
	{
		if(!conditionalOptionsToTurnOff.ContainsKey(pair.Key))
		{
			conditionalOptionsToTurnOff.Add (pair.Key, pair.Value);
		}
		else
		{
			conditionalOptionsToTurnOff[pair.Key]=pair.Value;
		}
	}

	public Dictionary<string,int> GetConditionalOptionsToTurnOff()
	{
		return conditionalOptionsToTurnOff;
	}
	
	public Dictionary<string,int> GetConditionalOptionsToTurnOn()
	{
		return conditionalOptionsToTurnOn;
	}

	public void AddInstruction(DialogueLine theInstruction)
	{
		theInstructions.Add (theInstruction);

	}
	
	public void AddToPossibleNextTopicsAsInt(int chunk)
	{
		possibleNextTopicsAsInt.Add (chunk);
	}
	
	public void AddToOptionsToTurnOff(int toTurn)
	{
		optionsToTurnOff.Add (toTurn);
	}
	
	public void AddToOptionsToTurnOn(int toTurn)
	{
		optionsToTurnOn.Add (toTurn);
	}

	public List<int> GetOptionsToTurnOff()
	{
		return optionsToTurnOff;
	}
	
	public List<int> GetOptionsToTurnOn()
	{
		return optionsToTurnOn;
	}

	public List<int> GetPossibleNextTopicsAsInt()
	{
		return possibleNextTopicsAsInt;
	}
	
	public void SetPossibleNextTopicsAsInt(List<int> pnt)
	{
		possibleNextTopicsAsInt= pnt;
	}
	
	public DialogueLine GetNextInstruction()
	{
		if(indexOfCurrentInstruction<theInstructions.Count)
		{
			indexOfCurrentInstruction++;
			if(indexOfCurrentInstruction>0)
			{
				return theInstructions[indexOfCurrentInstruction-1];
			}
			else
			{
				return null;
			}
		}
		else{
			return null;
		}
	}
	
	public DialogueLine GetFirstInstruction()
	{
		if(this.theInstructions!=null && this.theInstructions.Count>0)
		{
			return this.theInstructions[0];
			
		}
		else
		{
			return null;
		}
	}

	public List<DialogueLine> GetTheInstructions()
	{
		return theInstructions;
	}


	public int GetNoOfLines()
	{
		return theInstructions.Count;
	}
}

public class DialogueLine
{
	/// <summary>
	/// Language code to text; "EN" is the key used by single-argument SetLine and the fallback in
	/// GetLine.
	/// </summary>
	public Dictionary<string, string> TheLines;
	private List<string> Execute;
	private List<string> ExecuteAfter;
	/// <summary>
	/// Left null by the name/line constructor, so GetLine fills it from PersistentScript on first
	/// use and keeps that value afterwards.
	/// </summary>
	private string systemLanguage;
	
	public DialogueLine(string name, string line)
	{
		TheLines= new Dictionary<string, string>();
		Execute= new List<string>();
		ExecuteAfter= new List<string>();
		SetLine(line);
		Speaker=name;
	}

	public DialogueLine(string sysLang)
	{
		TheLines= new Dictionary<string, string>();
		Execute= new List<string>();
		ExecuteAfter= new List<string>();
		systemLanguage=sysLang;
	}

	public string ID
	{
		get;
		set;
	}

	public string Speaker
	{
		get;
		set;
	}
	public string Script
	{
		get;
		set;
	}
	public string Context
	{
		get;
		set;
	}
	public string Reverb
	{
		get;
		set;
	}

	public string Index
	{
		get;
		set;
	}
	
	public void SetLine(string theLine)
	{
		SetLine ("EN", theLine);
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if the language is already present, so each language
	/// can be set only once per line.
	/// </summary>
	public void SetLine(string language, string theLine)
	{
		TheLines.Add (language, theLine);
	}

	public void AddToExecute(string toAdd)
	{
		Execute.Add (toAdd);
	}

	public void AddToExecuteAfter(string toAdd)
	{
		ExecuteAfter.Add (toAdd);
	}

	public List<string> GetToExecute()
	{
		return Execute;
	}
	public List<string> GetToExecuteAfter()
	{
		return ExecuteAfter;
	}

	/// <summary>
	/// Uses the cached system language if this line has text for it, otherwise "EN". For example,
	/// with system language "DE" and only "EN" stored, it returns the English text; with neither
	/// stored, it returns an empty string.
	/// </summary>
	public string GetLine()
	{
		if(string.IsNullOrEmpty(systemLanguage))
		{
			systemLanguage=PersistentScript.GetStaticSystemLanguage();
		}

		if(!string.IsNullOrEmpty(systemLanguage) && TheLines.ContainsKey(systemLanguage))
		{
			return GetLine (systemLanguage);
		}
		else
		{
			return GetLine ("EN");
		}
	}

	/// <summary>
	/// Falls back to "EN" when the requested language is absent, and to an empty string when "EN"
	/// is absent too.
	/// </summary>
	public string GetLine(string language)
	{
		if(TheLines.ContainsKey(language))
		{
			return TheLines[language];
		}

		//Failover solution:
		else if(TheLines.ContainsKey("EN"))
		{
			return TheLines["EN"];
		}
		
		else
		{
			return string.Empty;
		}
	}

	public void Print()
	{
		Debug.Log ("Lines: "+ GetLine ()+" Speaker: "+Speaker+ " Sound: "+ID);
	}

}

public class DialoguePlan
{
	/// <summary>
	/// Chunk 0 has special handling: it is stripped from end-topic results, and its line count
	/// decides where the start off-topics are applied.
	/// </summary>
	public Dictionary<int, DialogueChunk> TheChunks= new Dictionary<int, DialogueChunk>();
	public enum DialogueState{Talking, WaitingForChoice, Executing, Nothing};
	public string ScriptName
	{
		get;
		set;
	}

	public List<string> Participants= new List<string>();
	public bool UsePreferences;
	/// <summary>
	/// Stays null if no object tagged PersistentTag exists; every path that reads preferences or
	/// evaluates a condition then throws NullReferenceException.
	/// </summary>
	private PersistentScript persist;

	private DialogueChunk theActiveChunkNow;
	private DialogueState activeState;

	/// <summary>
	/// Snapshot of the last computed topic list, topic 0 included; GetEndTopicsForChunkNo starts
	/// from it.
	/// </summary>
	private List<int> currentlyEnabled= new List<int>();
	private char[] AndDelimiter = new char[] { '&' };

	public List<int> OnTopicsAtStart= new List<int>();
	public List<int> OffTopicsAtStart= new List<int>();	
	public List<KeyValuePair<string,int>> ConditionalOnTopicsAtStart= new List<KeyValuePair<string, int>>();
	public List<KeyValuePair<string,int>> ConditionalOffTopicsAtStart= new List<KeyValuePair<string, int>>();

	public DialoguePlan()
	{
		activeState = DialogueState.Nothing;
		GameObject go = GameObject.FindGameObjectWithTag("PersistentTag");//We can do this, since there's only one persistent script instance.
		if(go!=null)
		{
			persist = go.GetComponent<PersistentScript>();
		}
		UsePreferences=true;
	}

	public void AddToOptionsToTurnOn(int tp)
	{
		OnTopicsAtStart.Add(tp);
	}
	
	public void AddToOptionsToTurnOff(int tp)
	{
		OffTopicsAtStart.Add(tp);
	}
	
	public void AddToConditionalOptionsToTurnOn(KeyValuePair<string,int> tp)
	{
		ConditionalOnTopicsAtStart.Add (tp);
	}
	
	public void AddToConditionalOptionsToTurnOff(KeyValuePair<string, int>tp)
	{
		ConditionalOffTopicsAtStart.Add (tp);
	}

	public DialogueState GetState()
	{
		return activeState;
	}

	/// <summary>
	/// Without preferences, or when both saved lists are empty, it starts from OnTopicsAtStart and
	/// saves those as enabled. It then applies the start off-topics and the conditional on/off
	/// pairs. Otherwise it starts from the saved enabled list, applies the conditional pairs, and
	/// removes the saved disabled topics except 0. Always-enabled topics are then added, and
	/// always-disabled topics are removed last, so always-disabled wins. Both paths end sorted and
	/// stored in currentlyEnabled.
	/// </summary>
	public List<int> GetStartTopicsForDialogue()
	{
		List<int> temPref = null;
		List<int> temNoPref = null;
		List<int> toReturn;


		if(UsePreferences)
		{
			temPref=persist.GetEnabledForDialogueName(ScriptName);
			temNoPref= persist.GetDisabledForDialogueName(ScriptName);
		}
		
		if(!UsePreferences || ((temPref==null || temPref.Count<=0) && (temNoPref==null || temNoPref.Count<=0)))//No preferences info, so we use the default ones as specified in the xml.
		{
			toReturn= new List<int>();
			toReturn.AddRange(OnTopicsAtStart);

			if(UsePreferences)
			{
				foreach(int on in toReturn)
				{
					persist.EnableNumberInDialogue(ScriptName,on);
				}
			}

			

			// Start off-topics are applied here only when chunk 0 has more than one line; with
			// exactly one line, GetEndTopicsForChunkNo(0) applies them instead.
			if(GetStringsOfChunk(0)!=null && GetStringsOfChunk(0).Count>1)// This check is here to permit only using chunk zero to turn on or off options (+ have the simple line too).
			{
				foreach(int off in OffTopicsAtStart)
				{
					if(toReturn.Contains(off))
					{
						toReturn.Remove(off);
						// Only topics that were actually removed are saved as disabled, and topic
						// 0 is never saved.
						if(UsePreferences && off!=0)
						{
							persist.DisableNumberInDialogue(ScriptName,off);
						}
					}
				}
			}

			foreach(KeyValuePair<string, int> pair in ConditionalOnTopicsAtStart)
			{
				if(!toReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					toReturn.Add (pair.Value);
				}
			}
			
			foreach(KeyValuePair<string, int> pair in ConditionalOffTopicsAtStart)
			{
				if(toReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					toReturn.Remove(pair.Value);
				}
			}
		}	
		else //there are preferences info, so we use it:
		{

			toReturn=temPref;
			
			foreach(KeyValuePair<string, int> pair in ConditionalOnTopicsAtStart)
			{
				if(!toReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					toReturn.Add (pair.Value);
				}
			}
			
			foreach(KeyValuePair<string, int> pair in ConditionalOffTopicsAtStart)
			{
				if(toReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					toReturn.Remove(pair.Value);
				}
			}

			foreach(int off in temNoPref)
			{
				if(toReturn.Contains(off)&& off!=0) //we don't dare to mess with the 0th topic if we're using preferences here. That should be handled by something that was supposed to tick off a topic right after it's started in this case. (Anyway, all we do now is not adding it in here. It cannot hurt, since we don't save zero anywhere.)
				{
					toReturn.Remove(off);
				}
			}

			List<int> an=persist.GetAlwaysEnabledForDialogueName(ScriptName);
			foreach(int on in an)
			{
				if(!toReturn.Contains(on))
				{
					toReturn.Add (on);
				}
			}
			List<int> ad=persist.GetAlwaysDisabledForDialogueName(ScriptName);
			foreach(int off in ad)
			{
				if(toReturn.Contains(off))
				{
					toReturn.Remove (off);
				}
			}
		}
		// Unlike the end-topic result, topic 0 is kept in this list.
		toReturn.Sort ();
		currentlyEnabled.Clear ();
		currentlyEnabled.AddRange(toReturn);
		return toReturn;
	}

	/// <summary>
	/// Grammar: a flag name, "!name" for negation, or parts joined by '&amp;' that must all hold.
	/// Text before '!' in a part is ignored. For example, "metGuard &amp; !hasKey" is true only
	/// when Get("metGuard") is true and Get("hasKey") is false. There is no OR operator.
	/// </summary>
	public bool IsStringTrueOrNot(string check)// ie check if the dialogue is supposed to be enabled or disabled at the moment.
	{
		bool toReturn = false;
		
		string toCheck= check.Trim ();
		
		if(toCheck.IndexOf('&')==-1)
		{
			int negated=toCheck.IndexOf ('!');
			
			if(negated==-1)
			{
				if(persist.Get (toCheck))
				{
					toReturn=true;
				}
				else
				{
					toReturn= false;
				}
			}
			else
			{
				string toCheck2= toCheck.Substring(negated+1);
				toCheck2=toCheck2.Trim ();
				
				if(!persist.Get(toCheck2))
				{
					toReturn=true;
				}
				else
				{
					toReturn= false;
				}
				
			}
		}
		
		else
		{
			
			// Each part is trimmed and checked on its own; one failing part makes the whole
			// condition false, but the loop still evaluates the rest.
			string[] Bs = toCheck.Split(AndDelimiter);
			
			
			
			bool trueSofar=true;
			
			foreach(string B in Bs)
			{
				string isB=B.Trim();
				int negated=isB.IndexOf('!');
				
				if(negated==-1)
				{
					if(!persist.Get (isB))
					{
						trueSofar=false;
					}
					
				}
				else
				{
					string toCheck2= isB.Substring(negated+1);
					toCheck2=toCheck2.Trim ();
					
					if(persist.Get(toCheck2))
					{
						trueSofar=false;
						
					}
				}
				
			}
			
			if(trueSofar)
				
			{
				toReturn=true;
				
			}
		}
		

		return toReturn;


	}

	/// <summary>
	/// Copies currentlyEnabled, adds this chunk's on-topics (saving each as enabled even if already
	/// present), removes its off-topics, then applies its conditional pairs. For example, with
	/// [0,2,3] enabled and a chunk turning on 4 and off 2, it stores [0,3,4] and returns [3,4]. An
	/// unknown chunk number returns an empty list and leaves currentlyEnabled unchanged.
	/// </summary>
	public List<int> GetEndTopicsForChunkNo(int chunkNo)
	{
		List<int> ToReturn = new List<int>();
		if(TheChunks.ContainsKey(chunkNo))
		{
			ToReturn.AddRange(currentlyEnabled);

			DialogueChunk temp = TheChunks[chunkNo];
			
			List<int> on= temp.GetOptionsToTurnOn();
			foreach(int turnOn in on)
			{
				if(!ToReturn.Contains(turnOn))
				{
					ToReturn.Add(turnOn);
				}
				persist.EnableNumberInDialogue(this.ScriptName,turnOn);
			}
			
			List<int> off= temp.GetOptionsToTurnOff();
			
			bool always=false;
			
			// An off list at least as long as the chunk count is treated as "turn off everything":
			// the topics are removed for now, but not saved as disabled.
			if(off.Count>=TheChunks.Count)
			{
				always=true;
			}
			
			// Chunk 0 is known to exist here, so GetStringsOfChunk(0) is not null.
			if(off.Count==0 && chunkNo==0 && GetStringsOfChunk(0).Count==1)
			{
				off= OffTopicsAtStart;
			}
			
			foreach(int turnOff in off)
			{
				// Topic 0 is never removed or saved as disabled by an off list.
				if(ToReturn.Contains(turnOff)&& turnOff!=0)
				{
					
					
					ToReturn.Remove(turnOff);
				}
				
				if(!always)
				{
					if(turnOff!=0)
					{
						persist.DisableNumberInDialogue(this.ScriptName,turnOff);
					}
				}
			}


			foreach(KeyValuePair<string, int> pair in temp.GetConditionalOptionsToTurnOn())
			{
				if(!ToReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					ToReturn.Add (pair.Value);
				}
			}
			
			foreach(KeyValuePair<string, int> pair in temp.GetConditionalOptionsToTurnOff())
			{
				if(ToReturn.Contains(pair.Value) && IsStringTrueOrNot(pair.Key))
				{
					ToReturn.Remove(pair.Value);
				}
			}

			
			
			ToReturn.Sort ();
			currentlyEnabled.Clear ();
			currentlyEnabled.AddRange(ToReturn);
		}
		
		// Topic 0 is removed only from the returned list, after currentlyEnabled was saved, so the
		// snapshot still contains it.
		if(ToReturn.Contains(0))
		{
			ToReturn.Remove (0);
		}
		
		return ToReturn;
	}



	/// <summary>
	/// A null or empty input yields an empty list with no preference topics added. Otherwise it
	/// applies, in order: add enabled, remove disabled, add always-enabled, remove always-disabled,
	/// so always-disabled takes precedence.
	/// </summary>
	public List<int> EnrichTopicsWithPreferencesInfo(List<int> inp)
	{
		List<int> toReturn = new List<int>();
		if(inp!=null && inp.Count>0)
		{
			toReturn.AddRange(inp);
			
			List<int> en= persist.GetEnabledForDialogueName(this.ScriptName);
			foreach(int enabled in en)
			{
				if(!toReturn.Contains(enabled))
				{
						toReturn.Add(enabled);
				}
			}
			
			List<int> den= persist.GetDisabledForDialogueName(this.ScriptName);
			foreach(int enabled in den)
			{
				if(toReturn.Contains(enabled))
				{
					toReturn.Remove(enabled);
				}
			}
			
			List<int> an= persist.GetAlwaysEnabledForDialogueName(this.ScriptName);
			foreach(int alwaysEnabled in an)
			{
				if(!toReturn.Contains(alwaysEnabled))
				{
					toReturn.Add(alwaysEnabled);
				}
			}
			List<int> ad= persist.GetAlwaysDisabledForDialogueName(this.ScriptName);
			foreach(int alwaysDisabled in ad)
			{
				if(toReturn.Contains(alwaysDisabled))
				{
					toReturn.Remove (alwaysDisabled);
				}
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Sums the line counts of all chunks.
	/// </summary>
	public int GetNoOfLines()
	{
		int ToReturn = 0;
		foreach(DialogueChunk dc in TheChunks.Values)
		{
			List<DialogueLine> tester = dc.GetTheInstructions();
			ToReturn += tester.Count;
		}
		return ToReturn;
	}

	/// <summary>
	/// Pairs each chunk number with its first line in the current language, in input order. Unknown
	/// chunks, null chunks and chunks with no lines are skipped.
	/// </summary>
	public List<KeyValuePair<int,string>> GetFirstStringsForOptions(List<int> theList)
	{
		List<KeyValuePair<int,string>> toReturn= new List<KeyValuePair<int, string>>();
		
		if(theList!=null && theList.Count>0)
		{
			foreach(int chunkInt in theList)
			{
				if(TheChunks.ContainsKey(chunkInt ))
				{
					if(TheChunks[chunkInt ]!=null)
					{
						DialogueLine option= TheChunks[chunkInt].GetFirstInstruction();
						if(option!=null)
						{
							string theString= option.GetLine();
							KeyValuePair<int,string>  newKVP= new KeyValuePair<int, string>(chunkInt,theString);
							toReturn.Add (newKVP);
						}
					}
				}
				
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Returns the chunk's own line list, not a copy, or null for an unknown chunk number; callers
	/// null-check it before reading Count.
	/// </summary>
	public List<DialogueLine> GetStringsOfChunk(int chunkNo)
	{
		
		if(TheChunks.ContainsKey(chunkNo))
		{
			return	TheChunks[chunkNo].GetTheInstructions();				
		}
		return null;
	}

	public void PrintPlan()
	{
	}

}
