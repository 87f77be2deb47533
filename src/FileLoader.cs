/*
 * Loads a tab-separated dialogue table from the "Dialogues4" text resource and answers two kinds
 * of query against it: the text, code or speaker of a row looked up by its numeric key, and a
 * DialoguePlan assembled from the rows of one script. StartIt splits the asset into rows, then
 * LoadItAll reads row 0 to learn which columns hold the key, script, context, code, speaker,
 * current language and English fallback, and then FillDialogueNameCache maps each script name to
 * its row numbers; lookups depend on that order having run. Row lookups share a cached split of
 * the last row read. The static lastFileLoader lets GetLineContent reach the most recently started
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

public class FileLoader : MonoBehaviour
{
		/// <summary>
		/// Text values equal to the literals that LoadItAll and GetDialogue match against header
		/// cells, with "EN" as the fallback language code.
		/// </summary>
		private const string fallbackLanguage = "EN";
		private const string scriptString = "script";
		private const string keyString = "key";
		private const string contextString = "context";
		private const string codeString = "code";
		private const string reverbString = "reverb";
		private const string executeafterString = "executeafter";
		private const string executeString = "execute";
		private const string speakerString = "speaker";
		private const string optionoString = "optiono";
		private const string optionoffString = "optionoff";
		private const string optiononString = "optionon";
		private const string ifString = "if";

		/// <summary>
		/// Maps a column number to its trimmed header text and holds only non-empty header cells;
		/// GetDialogue reads it to decide what each cell of a row means.
		/// </summary>
		private Dictionary<int, string> keysForColumns = new Dictionary<int, string> ();
		/// <summary>
		/// Maps a script name to the row numbers whose script cell holds it, in ascending order and
		/// without duplicates. The header row is scanned too, so its script-column text also
		/// appears as a key.
		/// </summary>
		private Dictionary<string, List<int>> dialoguenamesToLinenumbers = new Dictionary<string, List<int>> ();

		/// <summary>
		/// These defaults stay in use until LoadItAll finds the matching header.
		/// GetContentForLineNo and GetDialogue read these fields directly, so a header without a
		/// column leaves them at these fixed positions, while GetIndexOfType returns -1 for that
		/// column instead.
		/// </summary>
		private int indexOfContextInfo = 2;
		private int indexOfScriptName = 1;
		private int indexOfLanguage = 12;
		private int indexOfFallbackLanguage = 10;
		private int indexOfSpeaker = 9;
		/// <summary>
		/// The asset text is split on both '\n' and '\r', so each "\r\n" pair leaves an empty entry
		/// between two rows; for example "a\r\nb" becomes {"a", "", "b"} and row "b" has number 2.
		/// Row numbers used throughout this class count these empty entries.
		/// </summary>
		private string[] theLines;
		private int indexOfIndex;
		private int indexOfCode;

		/// <summary>
		/// There is one flag per column. Once a flag is set, later header cells can no longer claim
		/// that column, so the first matching header wins; ReloadItAll clears them all.
		/// </summary>
		private bool indexOfContentSet = false;
		private bool indexOfScriptSet = false;
		private bool indexOfIndexSet = false;
		private bool indexOfCodeSet = false;
		private bool indexOfLanguageSet = false;
		private bool indexOfFallbackLanguageSet = false;
		private bool indexOfSpeakerSet = false;

		/// <summary>
		/// Separators for rows, cells, option entries and commands, in that order.
		/// </summary>
		private char[] delimiterChars = { '\n', '\r' };
		private char[] delimiterChars2 = { '\t' };
		private char[] delimiterChars3 = { ',' };
		private char[] delimiterChars4 = { ':' };
		/// <summary>
		/// Holds the cells of row currentLineNo, so asking the same row for several columns (text,
		/// code, speaker) splits it only once. A currentLineNo of -1 means no row is cached.
		/// </summary>
		private string[] theLineParts;
		/// <summary>
		/// Chunk number carried from row to row in GetDialogue. It is an instance field and is not
		/// reset per call, so a named chunk numbers on from whatever value the previous call left.
		/// </summary>
		private int currentContext = 0;
		/// <summary>
		/// Shared by all instances: once any FileLoader has run StartIt, Start on later instances
		/// does nothing.
		/// </summary>
		private static bool initialized = false;

		private int currentLineNo = -1;
		/// <summary>
		/// LoadItAll replaces this with the system language. It is compared case-sensitively
		/// against whole, trimmed header cells.
		/// </summary>
		private string currentLanguage = "DE";
		/// <summary>
		/// The instance that ran StartIt most recently, used by the static GetLineContent.
		/// </summary>
		private static FileLoader lastFileLoader;

		/// <summary>
		/// Picks a branch by whether the type holds a c/C, s/S or n/N, at any position. For example,
		/// "script" has 'c' at 1, so it is checked against the context and code columns. Returns -1
		/// when nothing matches or the column was never found in the header.
		/// </summary>
		public int GetIndexOfType (string type)
		{
				if (type.IndexOf ('c') < 0 && type.IndexOf ('C') < 0) {
						if (type.IndexOf ('s') < 0 && type.IndexOf ('S') < 0) {
								// Types such as "index" and "lang" reach this test. "key" holds
								// none of c, s or n, so it skips to the fallback test below and
								// yields -1.
								if (type.IndexOf ('n') >= 0 || type.IndexOf ('N') >= 0) {
										if (this.indexOfIndexSet && type.IndexOf ("index", StringComparison.OrdinalIgnoreCase) >= 0) {
												return this.indexOfIndex;
										}
										if (this.indexOfLanguageSet && type.IndexOf ("lang", StringComparison.OrdinalIgnoreCase) >= 0) {
												return this.indexOfLanguage;
										}
								} else if (this.indexOfFallbackLanguageSet && type.IndexOf ("fallback", StringComparison.OrdinalIgnoreCase) >= 0) {
										return this.indexOfFallbackLanguage;
								}
						} else {
								// "speaker" has an s but no c, so this is the branch it reaches.
								if (this.indexOfSpeakerSet && type.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
										return this.indexOfSpeaker;
								}
								if (this.indexOfScriptSet && type.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
										return this.indexOfScriptName;
								}
						}
				} else {
						// Context is tested before code, so a type containing both words returns
						// the context column.
						if (this.indexOfContentSet && type.IndexOf ("context", StringComparison.OrdinalIgnoreCase) >= 0) {
								return this.indexOfContextInfo;
						}
						if (this.indexOfCodeSet && type.IndexOf ("code", StringComparison.OrdinalIgnoreCase) >= 0) {
								return this.indexOfCode;
						}
				}
				return -1;
		}

		/// <summary>
		/// Resets every detected column and the row cache, then re-reads the header. Clearing
		/// keysForColumns is required because LoadItAll uses Dictionary.Add, which throws on a
		/// column number already present. The rows themselves and the script-name cache are left as
		/// they are.
		/// </summary>
		public void ReloadItAll ()
		{
				this.keysForColumns.Clear ();
				this.indexOfContentSet = false;
				this.indexOfScriptSet = false;
				this.indexOfIndexSet = false;
				this.indexOfLanguageSet = false;
				this.indexOfFallbackLanguageSet = false;
				this.indexOfCodeSet = false;
				this.indexOfSpeakerSet = false;
				this.currentLineNo = -1;
				this.LoadItAll ();
		}

		/// <summary>
		/// Reads only row 0, so theLines must be filled first. Each header cell claims at most one
		/// column: the first test in the chain that it passes. A header such as "ScriptContext"
		/// therefore becomes the context column. With language "DE", the header
		/// "Key\tScript\tContext\tDE\tEN" gives key 0, script 1, context 2, language 3 and fallback
		/// 4.
		/// </summary>
		public void LoadItAll ()
		{
				currentLanguage = PersistentScript.GetStaticSystemLanguage ();
				int columnNo = 0;
				string headerRow = theLines [0];
				string[] headerCells = headerRow.Split (this.delimiterChars2);
				// Empty header cells still advance columnNo, so column numbers stay aligned with the
				// tab positions in data rows.
				foreach (string headerCell in headerCells) {
						if (headerCell != null) {
								if (!string.Empty.Equals (headerCell)) {
										this.keysForColumns.Add (columnNo, headerCell.Trim ());
										if (!this.indexOfContentSet && headerCell.IndexOf ("context", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfContextInfo = columnNo;
												this.indexOfContentSet = true;
										} else if (!this.indexOfScriptSet && headerCell.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfScriptName = columnNo;
												this.indexOfScriptSet = true;
										} else if (!this.indexOfIndexSet && headerCell.IndexOf ("key", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfIndex = columnNo;
												this.indexOfIndexSet = true;
										} else if (!this.indexOfLanguageSet && headerCell.Trim ().Equals (this.currentLanguage)) {
												this.indexOfLanguage = columnNo;
												this.indexOfLanguageSet = true;
										} else if (!this.currentLanguage.Equals ("EN") && !this.indexOfFallbackLanguageSet && headerCell.Trim ().Equals ("EN")) {
												this.indexOfFallbackLanguage = columnNo;
												this.indexOfFallbackLanguageSet = true;
										} else if (!this.indexOfCodeSet && headerCell.IndexOf ("code", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfCode = columnNo;
												this.indexOfCodeSet = true;
										} else if (!this.indexOfSpeakerSet && headerCell.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfSpeaker = columnNo;
												this.indexOfSpeakerSet = true;
										}
								}
								columnNo++;
						}
				}
		}

		/// <summary>
		/// Only the first instance to start loads the asset here. Any other instance keeps theLines
		/// null until GetLineNo finds its language column unset and calls StartIt itself.
		/// </summary>
		private void Start ()
		{
				if (!initialized)
						StartIt ();
		}

		/// <summary>
		/// Sets up everything lookups depend on, in the order they need it: the rows first, then
		/// the header columns read from row 0, then the script-name cache that uses the script
		/// column.
		/// </summary>
		private void StartIt ()
		{
				lastFileLoader = this;
				TextAsset textAsset = Resources.Load ("Dialogues4") as TextAsset;
				string fileText = Encoding.UTF8.GetString (textAsset.bytes);
				this.theLines = fileText.Split (this.delimiterChars);
				// Fills nos with "0", "1", and so on, so NoToString can return key text for common
				// numbers without formatting a new string each time.
				for (int i = 0; i < this.nos.Length; i++) {
						this.nos [i] = i.ToString ();
				}
				this.ReloadItAll ();
				this.FillDialogueNameCache ();
				this.Collect ();
				initialized = true;
		}

		/// <summary>
		/// Scans every row, header row included, and records the row number under the text of its
		/// script cell. Rows that are empty, rows too short to reach the script column, and rows
		/// whose script cell is empty are skipped.
		/// </summary>
		private void FillDialogueNameCache ()
		{
				int scriptColumnNo = this.indexOfScriptName;
				string rowText = null;
				string scriptCell = null;
				string[] rowCells = null;
				int rowNo = 0;
				int rowCount = this.theLines.Length;
				while (rowNo < rowCount) {
						rowText = this.theLines [rowNo];
						if (!string.IsNullOrEmpty (rowText)) {
								rowCells = rowText.Split (this.delimiterChars2);
								if (rowCells.Length > scriptColumnNo) {
										scriptCell = rowCells [scriptColumnNo];
										if (scriptCell.IndexOf (' ') > 0) {
												scriptCell = scriptCell.Trim ();
										}
										if (!string.Empty.Equals (scriptCell)) {
												this.AddToCache (scriptCell, rowNo);
										}
								}
						}
						rowNo++;
				}
		}

		/// <summary>
		/// Appends i to the list for the name. The list is created the first time the name is seen,
		/// and a row number already present is ignored.
		/// </summary>
		private void AddToCache (string dialoguename, int i)
		{
				if (!this.dialoguenamesToLinenumbers.ContainsKey (dialoguename)) {
						this.dialoguenamesToLinenumbers.Add (dialoguename, new List<int> {
								i
						});
				} else {
						List<int> lineNumbers = this.dialoguenamesToLinenumbers [dialoguename];
						if (lineNumbers.Contains (i)) {
								return;
						}
						lineNumbers.Add (i);
						this.dialoguenamesToLinenumbers [dialoguename] = lineNumbers;
				}
		}

		/// <summary>
		/// Precomputed key strings for 0 to 7499, filled in StartIt.
		/// </summary>
		private string[] nos = new string[7500];

		/// <summary>
		/// Numbers from 7500 up are formatted on each call; smaller ones come from the table, so 42
		/// returns the stored "42".
		/// </summary>
		public string NoToString (int no)
		{
				return (this.nos.Length <= no) ? no.ToString () : this.nos [no];
		}

		/// <summary>
		/// Forces a full garbage collection. StartIt runs it once, after the asset text has been
		/// split.
		/// </summary>
		private void Collect ()
		{
				GC.Collect ();
		}

		/// <summary>
		/// Static entry point that forwards to the instance held in lastFileLoader.
		/// </summary>
		public static string GetLineContent (int id)
		{
				// Unity's object test is false both when no instance has started and when that
				// instance has been destroyed; the marker text is returned in either case.
				if (!lastFileLoader) {
						return "IAMERROR";
				}
				return lastFileLoader.GetLineNo (id);
		}

		/// <summary>
		/// Returns the row's text in the current language, trimmed. When that cell is empty or
		/// missing, it returns the untrimmed text of the fallback column instead.
		/// </summary>
		public string GetLineNo (int lineNo)
		{
				// A loader whose language column is unset, such as an instance that skipped
				// StartIt in Start, loads the asset on first use.
				if (!this.indexOfLanguageSet) {
						this.StartIt ();
				}
				string content = this.GetContentForLineNo (lineNo, this.indexOfLanguage);
				if (!string.IsNullOrEmpty (content)) {
						content = content.Trim ();
				} else {
						content = this.GetContentForLineNo (lineNo, this.indexOfFallbackLanguage);
				}
				return content;
		}

		public string GetCodeForLineNo (int lineNo)
		{
				return this.GetContentForLineNo (lineNo, this.indexOfCode);
		}

		public string GetSpeakerForLineNo (int lineNo)
		{
				return this.GetContentForLineNo (lineNo, this.indexOfSpeaker);
		}

		/// <summary>
		/// Maps a type name to a column through GetIndexOfType. It returns empty text when no
		/// column matches, since -1 cannot index a cell.
		/// </summary>
		public string GetContentTypeForLineNo (int lineNo, string type)
		{
				int indexOfType = this.GetIndexOfType (type);
				if (indexOfType == -1) {
						return string.Empty;
				}
				return this.GetContentForLineNo (lineNo, indexOfType);
		}

		/// <summary>
		/// Finds the row whose key cell equals lineNo written as text and returns its cell in
		/// column indexOfType. The row numbered lineNo is tried first. If its key differs, the
		/// search widens in stages: 10 rows back to 25 ahead, the next 100 ahead, the 100 before,
		/// all earlier rows, then all later rows. For lineNo 500 in 2000 rows, this visits 490–524,
		/// 525–625, 390–489, 0–389 and 625–1999.
		/// </summary>
		public string GetContentForLineNo (int lineNo, int indexOfType)
		{
				// Returns empty text before any search when no rows are loaded or lineNo is past
				// the last row.
				if (this.theLines == null || this.theLines.Length == 0 || this.theLines.Length <= lineNo) {
						return string.Empty;
				}
				string lineKey = this.NoToString (lineNo);
				if (this.theLines [lineNo] != null) {
						// Reuses the cached cells when this row was the last one split; otherwise
						// splits and caches this row.
						if (this.theLineParts == null || this.currentLineNo != lineNo) {
								this.theLineParts = this.theLines [lineNo].Split (this.delimiterChars2);
								this.currentLineNo = lineNo;
						}
						int cellCount = this.theLineParts.Length;
						// The key comparison is exact and case-sensitive, so a key cell with
						// surrounding spaces never matches. The cell-count checks keep both column
						// reads inside the row.
						if (cellCount > indexOfType && cellCount > this.indexOfIndex && this.theLineParts [this.indexOfIndex].Equals (lineKey)) {
								string content = this.theLineParts [indexOfType];
								// Only cells that contain a double quote go through CleanLine.
								if (content.IndexOf ('"') == -1) {
										return content;
								}
								return this.CleanLine (content);
						}
				}
				// The near window starts 10 rows back, or at row 0 when lineNo is below 10.
				int nearStart = 0;
				if (lineNo >= 10 && this.theLines.Length > lineNo) {
						nearStart = lineNo - 10;
				}
				int nearEnd = lineNo + 25;
				if (this.theLines.Length < nearEnd) {
						nearEnd = this.theLines.Length;
				}
				for (int i = nearStart; i < nearEnd; i++) {
						string keyCell = this.GetCellInLine (this.indexOfIndex, i);
						if (keyCell != null && keyCell.Equals (lineKey)) {
								string content = this.GetCellInLine (indexOfType, i);
								if (content.IndexOf ('"') != -1) {
										content = this.CleanLine (content);
								}
								return content;
						}
				}
				// The ahead window ends 100 rows past the near window, or at the last row when
				// fewer rows remain; this loop includes its end row.
				int aheadEnd;
				if (this.theLines.Length > nearEnd + 100) {
						aheadEnd = nearEnd + 100;
				} else {
						aheadEnd = this.theLines.Length - 1;
				}
				for (int j = nearEnd; j <= aheadEnd; j++) {
						string keyCell = this.GetCellInLine (this.indexOfIndex, j);
						if (keyCell != null && keyCell.Equals (lineKey)) {
								string content = this.GetCellInLine (indexOfType, j);
								if (content.IndexOf ('"') != -1) {
										content = this.CleanLine (content);
								}
								return content;
						}
				}
				// The behind window starts 100 rows before the near window, or at row 0.
				int behindStart;
				if (nearStart > 100) {
						behindStart = nearStart - 100;
				} else {
						behindStart = 0;
				}
				for (int k = behindStart; k < nearStart; k++) {
						string keyCell = this.GetCellInLine (this.indexOfIndex, k);
						if (keyCell != null && keyCell.Equals (lineKey)) {
								string content = this.GetCellInLine (indexOfType, k);
								if (content.IndexOf ('"') != -1) {
										content = this.CleanLine (content);
								}
								return content;
						}
				}
				// Searches the remaining earlier rows, from 0 up to the behind window.
				for (int l = 0; l < behindStart; l++) {
						string keyCell = this.GetCellInLine (this.indexOfIndex, l);
						if (keyCell != null && keyCell.Equals (lineKey)) {
								string content = this.GetCellInLine (indexOfType, l);
								if (content.IndexOf ('"') != -1) {
										content = this.CleanLine (content);
								}
								return content;
						}
				}
				// Searches the remaining later rows, through the last one.
				for (int m = aheadEnd; m < this.theLines.Length; m++) {
						string keyCell = this.GetCellInLine (this.indexOfIndex, m);
						if (keyCell != null && keyCell.Equals (lineKey)) {
								string content = this.GetCellInLine (indexOfType, m);
								if (content.IndexOf ('"') != -1) {
										content = this.CleanLine (content);
								}
								return content;
						}
				}
				// Returns empty text when no row anywhere carries the key.
				return string.Empty;
		}

		/// <summary>
		/// Returns null for a row number past the end, so callers can tell a missing row from an
		/// empty cell.
		/// </summary>
		public string GetCellInLine (int cellNo, int lineNo)
		{
				if (this.theLines.Length > lineNo) {
						string line = this.theLines [lineNo];
						if (line != null) {
								return this.GetCell (cellNo, line);
						}
				}
				return null;
		}

		/// <summary>
		/// Splits the whole row on tabs on every call; cellNo must be less than the row's cell
		/// count.
		/// </summary>
		public string GetCell (int cellNo, string cell)
		{
				string[] cells = cell.Split (this.delimiterChars2);
				return cells [cellNo];
		}

		/// <summary>
		/// Collects the rows of one script and groups them into chunks, each started by a row with
		/// a non-empty context cell. Within a row, each cell is routed by its header text to the
		/// line's key, script, context, code, reverb, speaker, language text or execute lists, or
		/// to option on/off sets. Returns null when no row contains the name.
		/// </summary>
		public DialoguePlan GetDialogue (string scriptName)
		{
				if (scriptName.IndexOf (' ') != -1) {
						scriptName = scriptName.Trim ();
				}
				List<string> matchingRows = null;
				// A cached name is looked up exactly as stored, and only row numbers still inside
				// theLines are taken.
				if (this.dialoguenamesToLinenumbers.ContainsKey (scriptName)) {
						List<int> lineNumbers = this.dialoguenamesToLinenumbers [scriptName];
						matchingRows = new List<string> (lineNumbers.Count);
						int rowCount = this.theLines.Length;
						int i = 0;
						int lineNumberCount = lineNumbers.Count;
						while (i < lineNumberCount) {
								int rowNo = lineNumbers [i];
								if (rowNo < rowCount) {
										matchingRows.Add (this.theLines [rowNo]);
								}
								i++;
						}
				} else {
						// For a name not in the cache, every row is searched for the name as a
						// case-insensitive substring anywhere in the row. A name that is part of a
						// longer name, or the same text in another column, therefore also picks up
						// those rows.
						matchingRows = new List<string> (10);
						// For names of two or more characters, rows that lack the first or second
						// character as given are ruled out before the slower substring search.
						if (scriptName.Length >= 2) {
								string rowText = null;
								char[] scriptNameChars = scriptName.ToCharArray ();
								char firstChar = scriptNameChars [0];
								char secondChar = scriptNameChars [1];
								int firstCharIndex = -1;
								int secondCharIndex = -1;
								int rowCount = this.theLines.Length;
								for (int j = 0; j < rowCount; j++) {
										rowText = this.theLines [j];
										if (!string.IsNullOrEmpty (rowText)) {
												firstCharIndex = rowText.IndexOf (firstChar);
												if (firstCharIndex >= 0) {
														secondCharIndex = rowText.IndexOf (secondChar);
														if (secondCharIndex >= 0 && rowText.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
																matchingRows.Add (rowText);
														}
												}
										}
								}
						} else {
								foreach (string rowText in this.theLines) {
										if (rowText.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
												matchingRows.Add (rowText);
										}
								}
						}
				}
				// This is the last attempt when the earlier paths found nothing: a full
				// case-insensitive substring scan over all rows.
				if (matchingRows.Count == 0) {
						foreach (string rowText in this.theLines) {
								if (rowText.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
										matchingRows.Add (rowText);
								}
						}
				}
				int matchingRowCount = matchingRows.Count;
				if (matchingRowCount == 0) {
						return null;
				}
				DialoguePlan dialoguePlan = new DialoguePlan ();
				List<string> participants = new List<string> (3);
				Dictionary<int, DialogueChunk> chunks = new Dictionary<int, DialogueChunk> (10);
				List<int> possibleNextTopics = new List<int> (3);
				DialogueChunk dialogueChunk = new DialogueChunk ();
				// noChunkOpened marks that no chunk has been opened yet. onFirstScriptRow stays true
				// until the first row belonging to the script is processed, so options on that first
				// row go to the plan and later ones go to the current chunk.
				bool noChunkOpened = true;
				bool onFirstScriptRow = true;
				string[] rowCells = null;
				for (int k = 0; k < matchingRowCount; k++) {
						string rowText = matchingRows [k];
						if (!string.IsNullOrEmpty (rowText)) {
								rowCells = rowText.Split (this.delimiterChars2);
								DialogueLine dialogueLine = new DialogueLine (this.currentLanguage);
								if (rowCells != null && rowCells [this.indexOfScriptName].IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
										// A non-empty context cell closes the open chunk, stores
										// it under currentContext and opens a new one. Rows before
										// the first such cell go into the initial chunk, which is
										// replaced here and never stored. Chunk numbers must be
										// distinct within one call, since Dictionary.Add throws on
										// a repeated key.
										if (!rowCells [this.indexOfContextInfo].Equals (string.Empty)) {
												if (!noChunkOpened) {
														dialogueChunk.SetPossibleNextTopicsAsInt (possibleNextTopics);
														chunks.Add (this.currentContext, dialogueChunk);
														dialogueChunk = new DialogueChunk ();
												} else {
														noChunkOpened = false;
														dialogueChunk = new DialogueChunk ();
														dialogueChunk.FirstItemOfDiscussion = true;
												}
												int chunkNo;
												// A numeric context becomes the chunk number and
												// resets the counter, so "3" gives chunk 3. A
												// non-numeric context names the chunk and takes the
												// next counter value, so "Intro" after chunk 3 is
												// stored as 4.
												if (int.TryParse (rowCells [this.indexOfContextInfo], out chunkNo)) {
														dialogueChunk.ChunkNo = chunkNo;
														this.currentContext = dialogueChunk.ChunkNo;
												} else {
														dialogueChunk.Name = rowCells [this.indexOfContextInfo];
														this.currentContext++;
												}
										}
										// columnNo and l advance together, so columnNo is the
										// cell's position in the row. The Seen flags make each
										// field take only the first column whose header matches.
										int columnNo = 0;
										int cellCount = rowCells.Length;
										bool scriptSeen = false;
										bool keySeen = false;
										bool contextSeen = false;
										bool codeSeen = false;
										bool reverbSeen = false;
										bool speakerSeen = false;
										bool executeAfterSeen = false;
										bool executeSeen = false;
										bool optionOnSeen = false;
										bool optionOffSeen = false;
										for (int l = 0; l < cellCount; columnNo++, l++) {
												string cell = rowCells [l];
												if (cell.IndexOf (' ') > -1) {
														cell = cell.Trim ();
												}
												// Cells under an empty header have no entry in
												// keysForColumns and are skipped.
												string headerCell = this.keysForColumns.ContainsKey (columnNo) ? this.keysForColumns [columnNo] : string.Empty;
												if (!string.Empty.Equals (headerCell)) {
														// The order of this chain decides ambiguous headers:
														// a header containing both "key" and "script" fills
														// Index, not Script.
														if (!keySeen && headerCell.IndexOf ("key", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Index = cell;
																keySeen = true;
														} else if (!scriptSeen && headerCell.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Script = cell;
																scriptSeen = true;
														} else if (!contextSeen && headerCell.IndexOf ("context", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Context = cell;
																contextSeen = true;
														} else if (!codeSeen && headerCell.IndexOf ("code", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.ID = cell;
																codeSeen = true;
														} else if (!reverbSeen && headerCell.IndexOf ("reverb", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Reverb = cell;
																reverbSeen = true;
														} else {
																// Headers containing "optiono" cover both "optionon"
																// and "optionoff". Each flag is set only when an
																// entry is actually stored; once both are set,
																// further option columns fall through to the tests
																// below.
																if (!optionOnSeen || !optionOffSeen) {
																		if (headerCell.IndexOf ("optiono", StringComparison.OrdinalIgnoreCase) >= 0) {
																				string[] optionEntries = cell.Split (this.delimiterChars3);
																				int optionEntryCount = optionEntries.Length;
																				int m = 0;
																				while (m < optionEntryCount) {
																						string optionEntry = optionEntries [m];
																						if (!string.IsNullOrEmpty (optionEntry)) {
																								// An entry containing a parenthesis and "if" is
																								// conditional. The name between the parentheses and
																								// the integer after ')' form the pair, so
																								// "if(door)2" gives ("door", 2). A value that fails
																								// to parse is logged and skipped.
																								if (optionEntry.IndexOf ('(') >= 0 && optionEntry.IndexOf ("if", StringComparison.OrdinalIgnoreCase) >= 0) {
																										int closeParenIndex = optionEntry.IndexOf (')');
																										string valueText = optionEntry.Substring (closeParenIndex + 1, optionEntry.Length - (closeParenIndex + 1));
																										int optionValue;
																										if (!int.TryParse (valueText, out optionValue)) {
																												Debug.Log ("ParseError: " + optionEntry.Substring (closeParenIndex + 1, optionEntry.Length - (closeParenIndex + 1)));
																										} else {
																												int openParenIndex = optionEntry.IndexOf ('(');
																												if (closeParenIndex > openParenIndex) {
																														string conditionKey = optionEntry.Substring (openParenIndex + 1, closeParenIndex - (openParenIndex + 1));
																														if (headerCell.IndexOf ("optionoff", StringComparison.OrdinalIgnoreCase) >= 0) {
																																if (onFirstScriptRow) {
																																		dialoguePlan.AddToConditionalOptionsToTurnOff (new KeyValuePair<string, int> (conditionKey, optionValue));
																																} else {
																																		dialogueChunk.AddToConditionalOptionsToTurnOff (new KeyValuePair<string, int> (conditionKey, optionValue));
																																}
																																optionOffSeen = true;
																														}
																														if (headerCell.IndexOf ("optionon", StringComparison.OrdinalIgnoreCase) >= 0) {
																																if (onFirstScriptRow) {
																																		dialoguePlan.AddToConditionalOptionsToTurnOn (new KeyValuePair<string, int> (conditionKey, optionValue));
																																} else {
																																		dialogueChunk.AddToConditionalOptionsToTurnOn (new KeyValuePair<string, int> (conditionKey, optionValue));
																																}
																																optionOnSeen = true;
																														}
																												}
																										}
																								} else {
																										// A plain integer entry such as "4" turns option 4
																										// on or off, depending on the header; any other
																										// entry is ignored.
																										int optionIndex;
																										if (int.TryParse (optionEntry, out optionIndex)) {
																												if (headerCell.IndexOf ("optionoff", StringComparison.OrdinalIgnoreCase) >= 0) {
																														if (onFirstScriptRow) {
																																dialoguePlan.AddToOptionsToTurnOff (optionIndex);
																														} else {
																																dialogueChunk.AddToOptionsToTurnOff (optionIndex);
																														}
																														optionOffSeen = true;
																												} else if (headerCell.IndexOf ("optionon", StringComparison.OrdinalIgnoreCase) >= 0) {
																														if (onFirstScriptRow) {
																																dialoguePlan.AddToOptionsToTurnOn (optionIndex);
																														} else {
																																dialogueChunk.AddToOptionsToTurnOn (optionIndex);
																														}
																														optionOnSeen = true;
																												}
																										}
																								}
																						}
																						m++;
																				}
																				// Skips the speaker, language and execute tests for
																				// an option column.
																				continue;
																		}
																}
																// Each new speaker text is added once to the plan's
																// participants.
																if (!speakerSeen && headerCell.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
																		speakerSeen = true;
																		dialogueLine.Speaker = cell;
																		if (!participants.Contains (cell)) {
																				participants.Add (cell);
																		}
																} else {
																		// Only two-character headers equal to the current
																		// language or "EN" supply line text, stored under
																		// that header.
																		if (headerCell.Length == 2 && (headerCell.Equals (this.currentLanguage) || headerCell.Equals ("EN"))) {
																				if (cell.IndexOf ('"') != -1) {
																						cell = this.CleanLine (cell);
																				}
																				dialogueLine.SetLine (headerCell, cell);
																		} else if (!executeAfterSeen && headerCell.IndexOf ("executeafter", StringComparison.OrdinalIgnoreCase) >= 0) {
																				if (!cell.Equals (string.Empty)) {
																						if (cell.IndexOf (':') >= 0) {
																								string[] commands = cell.Split (this.delimiterChars4);
																								for (int commandCount = commands.Length, i = 0; i < commandCount; i++) {
																										string command = commands [i];
																										if (!string.IsNullOrEmpty (command)) {
																												if (command.IndexOf (' ') > -1) {
																														command = command.Trim ();
																												}
																												dialogueLine.AddToExecuteAfter (command);
																										}
																								}
																						} else {
																								dialogueLine.AddToExecuteAfter (cell);
																						}
																				}
																				executeAfterSeen = true;
																		} else if (!executeSeen && headerCell.IndexOf ("execute", StringComparison.OrdinalIgnoreCase) >= 0 && !cell.Equals (string.Empty)) {
																				if (cell.IndexOf (':') >= 0) {
																						string[] commands = cell.Split (this.delimiterChars4);
																						for (int commandCount = commands.Length, j = 0; j < commandCount; j++) {
																								string command = commands [j];
																								if (!string.IsNullOrEmpty (command)) {
																										if (command.IndexOf (' ') > -1) {
																												command = command.Trim ();
																										}
																										dialogueLine.AddToExecute (command);
																								}
																						}
																				} else {
																						dialogueLine.AddToExecute (cell);
																				}
																				executeSeen = true;
																		}
																}
														}
												}
										}
										onFirstScriptRow = false;
								}
								dialogueChunk.AddInstruction (dialogueLine);
						}
				}
				// Stores the last chunk and numbers it with the counter. If no context row was
				// seen, no chunk is stored and the plan gets an empty chunk map.
				if (!noChunkOpened) {
						dialogueChunk.ChunkNo = this.currentContext;
						dialogueChunk.SetPossibleNextTopicsAsInt (possibleNextTopics);
						chunks.Add (this.currentContext, dialogueChunk);
				}
				dialoguePlan.TheChunks = chunks;
				dialoguePlan.Participants = participants;
				dialoguePlan.ScriptName = scriptName;
				return dialoguePlan;
		}

		/// <summary>
		/// Undoes spreadsheet-style quoting: the outer quotes are removed and each doubled quote
		/// inside becomes a single quote.
		/// </summary>
		public string CleanLine (string line)
		{
				if (!string.IsNullOrEmpty (line) && line.IndexOf ('"') != -1) {
						// For the cell "He said ""hi""" with its outer quotes, the three quotes at
						// the end become two, and every pair then becomes '', leaving one leading
						// quote. The trim removes that quote, and '' turns back into a quote,
						// giving He said "hi". Pairs of apostrophes already in the text also
						// become quotes.
						line = line.Replace ("\"\"\"", "\"\"");
						line = line.Replace ("\"\"", "''");
						line = line.Trim (new char[] {
								'"'
						});
						line = line.Replace ("''", "\"");
						return line;
				}
				return line;
		}
}
