using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Loads the tab-separated "Dialogues4" table once and answers lookups by line number or script
/// name. The last loader to run StartIt serves the static GetLineContent.
/// </summary>
public class FileLoader : MonoBehaviour
{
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

		private Dictionary<int, string> keysForColumns = new Dictionary<int, string> ();
		private Dictionary<string, List<int>> dialoguenamesToLinenumbers = new Dictionary<string, List<int>> ();

		private int indexOfContextInfo = 2;
		private int indexOfScriptName = 1;
		private int indexOfLanguage = 12;
		private int indexOfFallbackLanguage = 10;
		private int indexOfSpeaker = 9;
		private string[] theLines;
		private int indexOfIndex;
		private int indexOfCode;

		private bool indexOfContentSet = false;
		private bool indexOfScriptSet = false;
		private bool indexOfIndexSet = false;
		private bool indexOfCodeSet = false;
		private bool indexOfLanguageSet = false;
		private bool indexOfFallbackLanguageSet = false;
		private bool indexOfSpeakerSet = false;

		private char[] delimiterChars = { '\n', '\r' };
		private char[] delimiterChars2 = { '\t' };
		private char[] delimiterChars3 = { ',' };
		private char[] delimiterChars4 = { ':' };
		private string[] theLineParts;
		private int currentContext = 0;
		private static bool initialized = false;

		private int currentLineNo = -1;
		private string currentLanguage = "DE";
		private static FileLoader lastFileLoader;

		/// <summary>
		/// Picks a branch by where the first c/C, s/S or n/N falls, and a letter counts only past
		/// position 0. For example, "script" has 'c' at 1, so it is checked against the context and
		/// code columns. Returns -1 when nothing matches or the column was never found in the
		/// header.
		/// </summary>
		public int GetIndexOfType (string type)
		{
				if (type.IndexOf ('c') <= 0 && type.IndexOf ('C') <= 0) {
						if (type.IndexOf ('s') <= 0 && type.IndexOf ('S') <= 0) {
								if (type.IndexOf ('n') > 0 || type.IndexOf ('N') > 0) {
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
								if (this.indexOfSpeakerSet && type.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
										return this.indexOfSpeaker;
								}
								if (this.indexOfScriptSet && type.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
										return this.indexOfScriptName;
								}
						}
				} else {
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
		/// Clearing comes first. LoadItAll adds to keysForColumns by column number, and adding a
		/// key that is already there throws.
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
		/// Reads only the header row (line 0). The else-if order means each header cell claims at
		/// most one role, and the first cell matching a role wins. If a role is never found, the
		/// field keeps its initial value, such as 12 for the language column.
		/// </summary>
		public void LoadItAll ()
		{
				currentLanguage = PersistentScript.GetStaticSystemLanguage ();
				int num = 0;
				string text = theLines [0];
				string[] array = text.Split (this.delimiterChars2);
				// Empty header cells still advance num, so column numbers stay aligned with the
				// tab positions in data rows.
				foreach (string text2 in array) {
						if (text2 != null) {
								if (!string.Empty.Equals (text2)) {
										this.keysForColumns.Add (num, text2.Trim ());
										if (!this.indexOfContentSet && text2.IndexOf ("context", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfContextInfo = num;
												this.indexOfContentSet = true;
										} else if (!this.indexOfScriptSet && text2.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfScriptName = num;
												this.indexOfScriptSet = true;
										} else if (!this.indexOfIndexSet && text2.IndexOf ("key", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfIndex = num;
												this.indexOfIndexSet = true;
										} else if (!this.indexOfLanguageSet && text2.Trim ().Equals (this.currentLanguage)) {
												this.indexOfLanguage = num;
												this.indexOfLanguageSet = true;
										} else if (!this.currentLanguage.Equals ("EN") && !this.indexOfFallbackLanguageSet && text2.Trim ().Equals ("EN")) {
												this.indexOfFallbackLanguage = num;
												this.indexOfFallbackLanguageSet = true;
										} else if (!this.indexOfCodeSet && text2.IndexOf ("code", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfCode = num;
												this.indexOfCodeSet = true;
										} else if (!this.indexOfSpeakerSet && text2.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
												this.indexOfSpeaker = num;
												this.indexOfSpeakerSet = true;
										}
								}
								num++;
						}
				}
		}

		private void Start ()
		{
				// initialized is static, so only the first instance loads here. Later instances
				// load lazily when GetLineNo finds indexOfLanguageSet still false.
				if (!initialized)
						StartIt ();
		}

		private void StartIt ()
		{
				lastFileLoader = this;
				TextAsset textAsset = Resources.Load ("Dialogues4") as TextAsset;
				string @string = Encoding.UTF8.GetString (textAsset.bytes);
				this.theLines = @string.Split (this.delimiterChars);
				// Caches the strings "0" to "7499" so that key comparisons in GetContentForLineNo
				// do not allocate a new string per lookup.
				for (int i = 0; i < this.nos.Length; i++) {
						this.nos [i] = i.ToString ();
				}
				this.ReloadItAll ();
				this.FillDialogueNameCache ();
				this.Collect ();
				initialized = true;
		}

		/// <summary>
		/// Maps each script-column value to every row that carries it. Rows shorter than the script
		/// column are skipped. Line 0 is scanned as well, so the header's own script label becomes
		/// a key.
		/// </summary>
		private void FillDialogueNameCache ()
		{
				int num = this.indexOfScriptName;
				string text = null;
				string text2 = null;
				string[] array = null;
				int num2 = 0;
				int num3 = this.theLines.Length;
				while (num2 < num3) {
						text = this.theLines [num2];
						if (!string.IsNullOrEmpty (text)) {
								array = text.Split (this.delimiterChars2);
								if (array.Length > num) {
										text2 = array [num];
										if (text2.IndexOf (' ') > 0) {
												text2 = text2.Trim ();
										}
										if (!string.Empty.Equals (text2)) {
												this.AddToCache (text2, num2);
										}
								}
						}
						num2++;
				}
		}

		/// <summary>
		/// A row number is stored once per name, even if it is added twice.
		/// </summary>
		private void AddToCache (string dialoguename, int i)
		{
				if (!this.dialoguenamesToLinenumbers.ContainsKey (dialoguename)) {
						this.dialoguenamesToLinenumbers.Add (dialoguename, new List<int> {
								i
						});
				} else {
						List<int> list = this.dialoguenamesToLinenumbers [dialoguename];
						if (list.Contains (i)) {
								return;
						}
						list.Add (i);
						this.dialoguenamesToLinenumbers [dialoguename] = list;
				}
		}

		private string[] nos = new string[7500];

		/// <summary>
		/// Numbers past the cache, and negative ones, are converted with ToString instead of being
		/// read from nos.
		/// </summary>
		public string NoToString (int no)
		{
				return (this.nos.Length <= no) ? no.ToString () : this.nos [no];
		}

		private void Collect ()
		{
				GC.Collect ();
		}

		public static string GetLineContent (int id)
		{
				// This uses Unity's object truth test, so a destroyed loader also yields the
				// marker text.
				if (!lastFileLoader) {
						return "IAMERROR";
				}
				return lastFileLoader.GetLineNo (id);
		}

		/// <summary>
		/// Only text from the player's language is trimmed. The English fallback is used only when
		/// that text is null or empty, and it is returned as read.
		/// </summary>
		public string GetLineNo (int lineNo)
		{
				if (!this.indexOfLanguageSet) {
						this.StartIt ();
				}
				string text = this.GetContentForLineNo (lineNo, this.indexOfLanguage);
				if (!string.IsNullOrEmpty (text)) {
						text = text.Trim ();
				} else {
						text = this.GetContentForLineNo (lineNo, this.indexOfFallbackLanguage);
				}
				return text;
		}

		public string GetCodeForLineNo (int lineNo)
		{
				return this.GetContentForLineNo (lineNo, this.indexOfCode);
		}

		public string GetSpeakerForLineNo (int lineNo)
		{
				return this.GetContentForLineNo (lineNo, this.indexOfSpeaker);
		}

		public string GetContentTypeForLineNo (int lineNo, string type)
		{
				int indexOfType = this.GetIndexOfType (type);
				if (indexOfType == -1) {
						return string.Empty;
				}
				return this.GetContentForLineNo (lineNo, indexOfType);
		}

		/// <summary>
		/// A row matches only when its key cell equals lineNo written as text. The file row at that
		/// position is tried first, through the cached split of the last row read. After that comes
		/// a widening search. For lineNo 200 in a 1000-row table, the order is 190..224, then
		/// 225..325, then 90..189, then 0..89, and finally 325..999.
		/// </summary>
		public string GetContentForLineNo (int lineNo, int indexOfType)
		{
				if (this.theLines == null || this.theLines.Length == 0 || this.theLines.Length <= lineNo) {
						return string.Empty;
				}
				string text = this.NoToString (lineNo);
				if (this.theLines [lineNo] != null) {
						// Re-splits only when the requested row changes, so repeated column reads
						// on one row share one split.
						if (this.theLineParts == null || this.currentLineNo != lineNo) {
								this.theLineParts = this.theLines [lineNo].Split (this.delimiterChars2);
								this.currentLineNo = lineNo;
						}
						int num = this.theLineParts.Length;
						if (num > indexOfType && num > this.indexOfIndex && this.theLineParts [this.indexOfIndex].Equals (text)) {
								string text2 = this.theLineParts [indexOfType];
								if (text2.IndexOf ('"') == -1) {
										return text2;
								}
								return this.CleanLine (text2);
						}
				}
				int num2 = 0;
				// The near window runs from 10 rows before to 24 rows after, clamped to the table.
				if (lineNo >= 10 && this.theLines.Length > lineNo) {
						num2 = lineNo - 10;
				}
				int num3 = lineNo + 25;
				if (this.theLines.Length < num3) {
						num3 = this.theLines.Length;
				}
				for (int i = num2; i < num3; i++) {
						string cellInLine = this.GetCellInLine (this.indexOfIndex, i);
						if (cellInLine != null && cellInLine.Equals (text)) {
								string text2 = this.GetCellInLine (indexOfType, i);
								if (text2.IndexOf ('"') != -1) {
										text2 = this.CleanLine (text2);
								}
								return text2;
						}
				}
				int num4;
				if (this.theLines.Length > num3 + 100) {
						num4 = num3 + 100;
				} else {
						num4 = this.theLines.Length - 1;
				}
				for (int j = num3; j <= num4; j++) {
						string cellInLine2 = this.GetCellInLine (this.indexOfIndex, j);
						if (cellInLine2 != null && cellInLine2.Equals (text)) {
								string text3 = this.GetCellInLine (indexOfType, j);
								if (text3.IndexOf ('"') != -1) {
										text3 = this.CleanLine (text3);
								}
								return text3;
						}
				}
				int num5;
				if (num2 > 100) {
						num5 = num2 - 100;
				} else {
						num5 = 0;
				}
				for (int k = num5; k < num2; k++) {
						string cellInLine3 = this.GetCellInLine (this.indexOfIndex, k);
						if (cellInLine3 != null && cellInLine3.Equals (text)) {
								string text4 = this.GetCellInLine (indexOfType, k);
								if (text4.IndexOf ('"') != -1) {
										text4 = this.CleanLine (text4);
								}
								return text4;
						}
				}
				for (int l = 0; l < num5; l++) {
						string cellInLine4 = this.GetCellInLine (this.indexOfIndex, l);
						if (cellInLine4 != null && cellInLine4.Equals (text)) {
								string text5 = this.GetCellInLine (indexOfType, l);
								if (text5.IndexOf ('"') != -1) {
										text5 = this.CleanLine (text5);
								}
								return text5;
						}
				}
				for (int m = num4; m < this.theLines.Length; m++) {
						string cellInLine5 = this.GetCellInLine (this.indexOfIndex, m);
						if (cellInLine5 != null && cellInLine5.Equals (text)) {
								string text6 = this.GetCellInLine (indexOfType, m);
								if (text6.IndexOf ('"') != -1) {
										text6 = this.CleanLine (text6);
								}
								return text6;
						}
				}
				return string.Empty;
		}

		/// <summary>
		/// Returns null for a row past the end or a null row. A cellNo beyond the row's cells
		/// throws in GetCell.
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

		public string GetCell (int cellNo, string cell)
		{
				string[] array = cell.Split (this.delimiterChars2);
				return array [cellNo];
		}

		/// <summary>
		/// Rows come from the name cache when the trimmed name is a key. Otherwise the scan is
		/// case-insensitive and by substring, so "Intro" also picks up "Intro2". Returns null when
		/// no row mentions the name.
		/// </summary>
		public DialoguePlan GetDialogue (string scriptName)
		{
				if (scriptName.IndexOf (' ') != -1) {
						scriptName = scriptName.Trim ();
				}
				List<string> list = null;
				if (this.dialoguenamesToLinenumbers.ContainsKey (scriptName)) {
						List<int> list2 = this.dialoguenamesToLinenumbers [scriptName];
						list = new List<string> (list2.Count);
						int num = this.theLines.Length;
						int i = 0;
						int count = list2.Count;
						while (i < count) {
								int num2 = list2 [i];
								if (num2 < num) {
										list.Add (this.theLines [num2]);
								}
								i++;
						}
				} else {
						list = new List<string> (10);
						// Checking the first two characters with IndexOf is a cheap filter run
						// before the case-insensitive substring search on each row.
						if (scriptName.Length >= 2) {
								string text = null;
								char[] array = scriptName.ToCharArray ();
								char c = array [0];
								char c2 = array [1];
								int num3 = -1;
								int num4 = -1;
								int num5 = this.theLines.Length;
								for (int j = 0; j < num5; j++) {
										text = this.theLines [j];
										if (!string.IsNullOrEmpty (text)) {
												num3 = text.IndexOf (c);
												if (num3 >= 0) {
														num4 = text.IndexOf (c2);
														if (num4 >= 0 && text.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
																list.Add (text);
														}
												}
										}
								}
						} else {
								foreach (string text2 in this.theLines) {
										if (text2.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
												list.Add (text2);
										}
								}
						}
				}
				if (list.Count == 0) {
						foreach (string text3 in this.theLines) {
								if (text3.IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
										list.Add (text3);
								}
						}
				}
				int count2 = list.Count;
				if (count2 == 0) {
						return null;
				}
				DialoguePlan dialoguePlan = new DialoguePlan ();
				List<string> list3 = new List<string> (3);
				Dictionary<int, DialogueChunk> dictionary = new Dictionary<int, DialogueChunk> (10);
				List<int> list4 = new List<int> (3);
				DialogueChunk dialogueChunk = new DialogueChunk ();
				// flag marks that no chunk has been opened yet. flag2 stays true until the first
				// row belonging to the script is processed, so options on that first row go to the
				// plan and later ones go to the current chunk.
				bool flag = true;
				bool flag2 = true;
				string[] array2 = null;
				for (int k = 0; k < count2; k++) {
						string text4 = list [k];
						if (!string.IsNullOrEmpty (text4)) {
								array2 = text4.Split (this.delimiterChars2);
								DialogueLine dialogueLine = new DialogueLine (this.currentLanguage);
								if (array2 != null && array2 [this.indexOfScriptName].IndexOf (scriptName, StringComparison.OrdinalIgnoreCase) >= 0) {
										// A non-empty context cell closes the open chunk and
										// starts a new one. A numeric context sets the chunk
										// number. Any other text names the chunk and steps
										// currentContext by one. currentContext is an instance
										// field, so it carries on from earlier calls.
										if (!array2 [this.indexOfContextInfo].Equals (string.Empty)) {
												if (!flag) {
														dialogueChunk.SetPossibleNextTopicsAsInt (list4);
														dictionary.Add (this.currentContext, dialogueChunk);
														dialogueChunk = new DialogueChunk ();
												} else {
														flag = false;
														dialogueChunk = new DialogueChunk ();
														dialogueChunk.FirstItemOfDiscussion = true;
												}
												int chunkNo;
												if (int.TryParse (array2 [this.indexOfContextInfo], out chunkNo)) {
														dialogueChunk.ChunkNo = chunkNo;
														this.currentContext = dialogueChunk.ChunkNo;
												} else {
														dialogueChunk.Name = array2 [this.indexOfContextInfo];
														this.currentContext++;
												}
										}
										int num6 = 0;
										int num7 = array2.Length;
										bool flag3 = false;
										bool flag4 = false;
										bool flag5 = false;
										bool flag6 = false;
										bool flag7 = false;
										bool flag8 = false;
										bool flag9 = false;
										bool flag10 = false;
										bool flag11 = false;
										bool flag12 = false;
										bool flag13 = false;
										for (int l = 0; l < num7; num6++, l++) {
												string text5 = array2 [l];
												if (text5.IndexOf (' ') > -1) {
														text5 = text5.Trim ();
												}
												// Data cells past the last header entry get an empty
												// header and are ignored.
												string text6 = this.keysForColumns.ContainsKey (num6) ? this.keysForColumns [num6] : string.Empty;
												if (!string.Empty.Equals (text6)) {
														if (!flag4 && text6.IndexOf ("key", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Index = text5;
																flag4 = true;
														} else if (!flag3 && text6.IndexOf ("script", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Script = text5;
																flag3 = true;
														} else if (!flag5 && text6.IndexOf ("context", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Context = text5;
																flag5 = true;
														} else if (!flag6 && text6.IndexOf ("code", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.ID = text5;
																flag6 = true;
														} else if (!flag7 && text6.IndexOf ("reverb", StringComparison.OrdinalIgnoreCase) >= 0) {
																dialogueLine.Reverb = text5;
																flag7 = true;
														} else {
																// "optiono" matches both optionon and optionoff
																// headers. Once both kinds have been seen on a row,
																// later option columns fall through to the checks
																// below.
																if (!flag12 || !flag13) {
																		if (text6.IndexOf ("optiono", StringComparison.OrdinalIgnoreCase) >= 0) {
																				string[] array3 = text5.Split (this.delimiterChars3);
																				int num8 = array3.Length;
																				int m = 0;
																				while (m < num8) {
																						string text7 = array3 [m];
																						if (!string.IsNullOrEmpty (text7)) {
																								// A conditional entry looks like "if(name)3": the
																								// text between the parentheses is the key, and the
																								// number after ')' is the value. An entry whose tail
																								// does not parse is logged and skipped.
																								if (text7.IndexOf ('(') >= 0 && text7.IndexOf ("if", StringComparison.OrdinalIgnoreCase) >= 0) {
																										int num9 = text7.IndexOf (')');
																										string s = text7.Substring (num9 + 1, text7.Length - (num9 + 1));
																										int num10;
																										if (!int.TryParse (s, out num10)) {
																												Debug.Log ("ParseError: " + text7.Substring (num9 + 1, text7.Length - (num9 + 1)));
																										} else {
																												int num11 = text7.IndexOf ('(');
																												if (num9 > num11) {
																														string text8 = text7.Substring (num11 + 1, num9 - (num11 + 1));
																														if (text6.IndexOf ("optionoff", StringComparison.OrdinalIgnoreCase) >= 0) {
																																if (flag2) {
																																		dialoguePlan.AddToConditionalOptionsToTurnOff (new KeyValuePair<string, int> (text8, num10));
																																} else {
																																		dialogueChunk.AddToConditionalOptionsToTurnOff (new KeyValuePair<string, int> (text8, num10));
																																}
																																flag13 = true;
																														}
																														if (text6.IndexOf ("optionon", StringComparison.OrdinalIgnoreCase) >= 0) {
																																if (flag2) {
																																		dialoguePlan.AddToConditionalOptionsToTurnOn (new KeyValuePair<string, int> (text8, num10));
																																} else {
																																		dialogueChunk.AddToConditionalOptionsToTurnOn (new KeyValuePair<string, int> (text8, num10));
																																}
																																flag12 = true;
																														}
																												}
																										}
																								} else {
																										int optionIndex;
																										if (int.TryParse (text7, out optionIndex)) {
																												if (text6.IndexOf ("optionoff", StringComparison.OrdinalIgnoreCase) >= 0) {
																														if (flag2) {
																																dialoguePlan.AddToOptionsToTurnOff (optionIndex);
																														} else {
																																dialogueChunk.AddToOptionsToTurnOff (optionIndex);
																														}
																														flag13 = true;
																												} else if (text6.IndexOf ("optionon", StringComparison.OrdinalIgnoreCase) >= 0) {
																														if (flag2) {
																																dialoguePlan.AddToOptionsToTurnOn (optionIndex);
																														} else {
																																dialogueChunk.AddToOptionsToTurnOn (optionIndex);
																														}
																														flag12 = true;
																												}
																										}
																								}
																						}
																						m++;
																				}
																				// The whole option column is consumed here, so it
																				// never reaches the speaker or language checks.
																				continue;
																		}
																}
																if (!flag8 && text6.IndexOf ("speaker", StringComparison.OrdinalIgnoreCase) >= 0) {
																		flag8 = true;
																		dialogueLine.Speaker = text5;
																		// Participants keep each speaker once, in order of
																		// first appearance.
																		if (!list3.Contains (text5)) {
																				list3.Add (text5);
																		}
																} else {
																		// Only two-letter headers equal to the current
																		// language or "EN" are stored as line text.
																		if (text6.Length == 2 && (text6.Equals (this.currentLanguage) || text6.Equals ("EN"))) {
																				if (text5.IndexOf ('"') != -1) {
																						text5 = this.CleanLine (text5);
																				}
																				dialogueLine.SetLine (text6, text5);
																		} else if (!flag9 && text6.IndexOf ("executeafter", StringComparison.OrdinalIgnoreCase) >= 0) {
																				if (!text5.Equals (string.Empty)) {
																						// Several commands are separated by ':'. For
																						// example, "a: b" yields "a" and "b", and empty
																						// pieces are dropped.
																						if (text5.IndexOf (':') >= 0) {
																								string[] array4 = text5.Split (this.delimiterChars4);
																								for (int n = array4.Length, i = 0; i < n; i++) {
																										string text9 = array4 [i];
																										if (!string.IsNullOrEmpty (text9)) {
																												if (text9.IndexOf (' ') > -1) {
																														text9 = text9.Trim ();
																												}
																												dialogueLine.AddToExecuteAfter (text9);
																										}
																								}
																						} else {
																								dialogueLine.AddToExecuteAfter (text5);
																						}
																				}
																				flag9 = true;
																		} else if (!flag10 && text6.IndexOf ("execute", StringComparison.OrdinalIgnoreCase) >= 0 && !text5.Equals (string.Empty)) {
																				if (text5.IndexOf (':') >= 0) {
																						string[] array5 = text5.Split (this.delimiterChars4);
																						for (int num12 = array5.Length, j = 0; j < num12; j++) {
																								string text10 = array5 [j];
																								if (!string.IsNullOrEmpty (text10)) {
																										if (text10.IndexOf (' ') > -1) {
																												text10 = text10.Trim ();
																										}
																										dialogueLine.AddToExecute (text10);
																								}
																						}
																				} else {
																						dialogueLine.AddToExecute (text5);
																				}
																				flag10 = true;
																		}
																}
														}
												}
										}
										flag2 = false;
								}
								// Every non-empty row collected is added as an instruction,
								// including rows whose script cell did not match.
								dialogueChunk.AddInstruction (dialogueLine);
						}
				}
				// Closes the last chunk. Its number is overwritten with currentContext, so a chunk
				// named by text gets the stepped counter.
				if (!flag) {
						dialogueChunk.ChunkNo = this.currentContext;
						dialogueChunk.SetPossibleNextTopicsAsInt (list4);
						dictionary.Add (this.currentContext, dialogueChunk);
				}
				dialoguePlan.TheChunks = dictionary;
				dialoguePlan.Participants = list3;
				dialoguePlan.ScriptName = scriptName;
				return dialoguePlan;
		}

		/// <summary>
		/// Undoes spreadsheet quote escaping. For example, "say ""hi""" (with its outer quotes)
		/// becomes say ''hi'' after the first three steps, and then say "hi".
		/// </summary>
		public string CleanLine (string line)
		{
				if (!string.IsNullOrEmpty (line) && line.IndexOf ('"') != -1) {
						// Triple quotes are reduced first so that a quote next to an outer quote
						// survives the trim.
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
