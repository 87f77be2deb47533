/*
 * Turns command strings written in an AGS-style script syntax into calls on this component, and
 * carries out the game-specific actions those commands name. Start caches the Gui, FunctionCalls
 * and PersistentScript components from the object tagged PersistentTag, and most other members
 * read or drive game state through them, so Start must have run before any command arrives.
 * ExecuteList feeds each string to ParseCommand. ParseCommand pulls out an optional object prefix,
 * a method name and a comma-separated argument list, then hands the name and one joined argument
 * string to Unity's name-based StartCoroutine. The remaining methods are the targets: small
 * argument-parsing coroutines and many scene scripts that set flags and settings, block and
 * unblock touch input, and issue animation, dialogue, sound and level-load calls through
 * FunctionCalls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AGSParser : MonoBehaviour
{

    /// <summary>
    /// The object tagged PersistentTag, found once in Start. GetTrue looks its PersistentScript up
    /// again from here instead of using theAppInfos.
    /// </summary>
    GameObject persist;

    /// <summary>
    /// Gui component of the persistent object, used for the wait timer, clearing displayed text,
    /// the GUI mode and videos.
    /// </summary>
    Gui theGui;

    /// <summary>
    /// FunctionCalls component of the persistent object; nearly every action in this class goes
    /// through it, both as direct calls and as the Queue-named ones.
    /// </summary>
    FunctionCalls theCalls;

    /// <summary>
    /// PersistentScript component of the persistent object, used here for boolean flags, the
    /// current dialogue name and disabling dialogue options.
    /// </summary>
    PersistentScript theAppInfos;

    /// <summary>
    /// Characters stripped from both ends of the method name and the argument string before
    /// dispatch, so a quoted argument such as "dNancy_root" arrives without its quotes.
    /// </summary>
    static char[] trimmer = { ' ', '"' };

    /// <summary>
    /// Caches the three components once; the fields stay null until this runs, so no command can be
    /// parsed before Start.
    /// </summary>
    void Start()
    {
        persist = GameObject.FindGameObjectWithTag("PersistentTag");
        theGui = persist.GetComponent<Gui>();
        theCalls = persist.GetComponent<FunctionCalls>();
        theAppInfos = persist.GetComponent<PersistentScript>();
    }

    /// <summary>
    /// Parses the commands in list order. Each dispatched coroutine runs only up to its first yield
    /// before the loop moves on, so a Wait in the list does not hold back the commands after it;
    /// its delay shows only through the GUI timer and the input blocking that Wait sets.
    /// </summary>
    public void ExecuteList(List<string> toExecute)
    {
        foreach (string passInCommand in toExecute)
        {
            ParseCommand(passInCommand);
        }
    }

    /// <summary>
    /// Handles two shapes. Text containing execute. in any case takes the first branch, where the
    /// name between that prefix and '(' is called with the raw text between the first '(' and the
    /// first ')'. Any other text may carry an object prefix before a '.', and that prefix becomes a
    /// leading argument. A command with no argument text is started without an argument in the
    /// second branch and is dropped in the first.
    /// </summary>
    public void ParseCommand(string command)
    {
        // Trimmed copy used for the name. The bracket positions below come from the untrimmed
        // command, and the argument text is cut from it as well.
        string funcName = command.Trim();

        // Check for params.
        int startPos = command.IndexOf('(');
        int endPos = command.IndexOf(')');
      

        if (funcName.IndexOf("execute.", System.StringComparison.OrdinalIgnoreCase) >= 0)
        {
            int dotPos = funcName.IndexOf('(');
            if (dotPos != -1)
            {
                // Assumes the prefix "execute." sits at the very start, so its 8 characters are
                // cut off. Any space before '(' is trimmed, so "execute.Wait (40)" and
                // "execute.Wait(40)" both yield "Wait".
                funcName = funcName.Substring(8, dotPos - 8).Trim();
            }

            string param = string.Empty;
            // param stays empty when either bracket is missing, and then nothing is dispatched; a
            // bare execute.Wait with no brackets does nothing.
            if (startPos != -1 && endPos != -1)
            {
                param = command.Substring(startPos + 1, endPos - startPos - 1);
            }
            // Example: execute.Wait( 40 ) gives name Wait and argument " 40 ", which
            // StartAGSCoroutine trims to 40, so Wait pauses for one second.
            if ((funcName != null) && (!string.IsNullOrEmpty(param)))
            {
                StartAGSCoroutine(funcName, param);
            }
        }
        else
        {
            // The '.' only counts as an object separator when it comes before '('. In Wait(1.5)
            // the dot sits inside the brackets, so there is no object and the argument stays 1.5.
            int objectActionSep = command.IndexOf('.');

            string objname = string.Empty;
            if (objectActionSep != -1
                && startPos != -1
                && objectActionSep < startPos)
            {
                // Splits at the first '.' of the trimmed text, so cNelly.AddInventory(iCandle)
                // gives the object cNelly and the name AddInventory(iCandle); the bracket part is
                // cut off further down.
                objname = funcName.Substring(0, funcName.IndexOf('.'));
                funcName = funcName.Substring(funcName.IndexOf('.') + 1, funcName.Length - (funcName.IndexOf('.') + 1));

                // Only the first letter of an AGS-form object is dropped, so cNelly becomes Nelly,
                // while a plain Nelly is kept as it is.
                if (IsInAgsNotation(objname))
                {
                    objname = objname.Substring(1, objname.Length - 1);
                }
            }


            // Everything from '(' on is cut and the rest trimmed, so "ChangeView (a,b)" and
            // "ChangeView(a,b)" give the same name.
            int commaPos = funcName.IndexOf('(');
            if (commaPos != -1)
            {
                funcName = funcName.Substring(0, commaPos).Trim();
            }

            string param = string.Empty;
            if (startPos != -1 && endPos != -1)
            {
                // Unlike the execute branch, this argument text is trimmed before it is split.
                param = command.Substring(startPos + 1, endPos - startPos - 1).Trim();
            }
            if ((funcName != null) && (!string.IsNullOrEmpty(param)))
            {
                // split.
                char[] delimiterChars = { ',' };
                // Empty pieces and pieces made only of spaces are skipped, so both a,,b and a, ,b
                // become a,b.
                string[] parameters = param.Split(delimiterChars);
                    string name = string.Empty;
                    bool FirstParam = true;
                    foreach (string element in parameters)
                    {
                        if (!string.IsNullOrEmpty(element))
                        {
                            string paramName = element.Trim();
                            if (paramName.Length > 0)
                            {
                                // When there is an object name, it becomes the first argument.
                                // cNelly.AddInventory(iCandle) ends as the name AddInventory with
                                // the argument Nelly,Candle, and AddInventory then strips the
                                // Nelly, prefix again.
                                if (FirstParam)
                                {
                                    FirstParam = false;

                                    if (!objname.Equals(string.Empty))
                                    {
                                        name = objname + name + ",";
                                    }
                                }
                                else
                                {
                                    name += ",";
                                }

                                // Each argument in the AGS form loses its first letter, so iCandle
                                // becomes Candle, while Idle or 120 pass unchanged.
                                if (IsInAgsNotation(element) && paramName.Length > 2)
                                {
                                    name += paramName.Substring(1, paramName.Length - 1);
                                }
                                else
                                {
                                    name += paramName;
                                }
                            }
                        }
                    }
                // All arguments travel as one string because Unity's name-based StartCoroutine
                // takes a single value. Each target that needs several values splits the string on
                // commas again.
                StartAGSCoroutine(funcName, name);
                
            }
            else if (!string.IsNullOrEmpty(funcName))
            {
                StartSingleAGSCoroutine(funcName);
            }
        }
    }

    /// <summary>
    /// Accepts either a bare object name or one with the Nelly, prefix that ParseCommand adds for
    /// cNelly-style commands. The prefix is matched case-sensitively, after trimming, and only at
    /// the start.
    /// </summary>
    IEnumerator MakeInvisible(string toMakeInvisible)
    {
        toMakeInvisible = toMakeInvisible.Trim();

        if (toMakeInvisible.StartsWith("Nelly,", System.StringComparison.Ordinal))
        {
            toMakeInvisible = toMakeInvisible.Substring(6, toMakeInvisible.Length - 6);
        }

        theCalls.MakeInvisible(toMakeInvisible,true);
        yield return null;
    }

    /// <summary>
    /// Same trimming and Nelly, stripping as MakeInvisible, then shows the named object.
    /// </summary>
    IEnumerator MakeVisible(string toMakeVisible)
    {
        toMakeVisible = toMakeVisible.Trim();

        if (toMakeVisible.StartsWith("Nelly,", System.StringComparison.Ordinal))
        {
            toMakeVisible = toMakeVisible.Substring(6, toMakeVisible.Length - 6);
        }

        theCalls.MakeVisible(toMakeVisible);
        yield return null;
    }

    /// <summary>
    /// Same Nelly, stripping as MakeInvisible, so both AddInventory(iCandle) and
    /// cNelly.AddInventory(iCandle) collect Candle.
    /// </summary>
    IEnumerator AddInventory(string toAdd)
    {
        toAdd = toAdd.Trim();

        if (toAdd.StartsWith("Nelly,", System.StringComparison.Ordinal))
        {
            toAdd = toAdd.Substring(6, toAdd.Length - 6);
        }

        theCalls.CollectToInventory(toAdd);
        yield return null;
    }

    /// <summary>
    /// Same Nelly, stripping as MakeInvisible, then removes the named item from the inventory.
    /// </summary>
    IEnumerator LoseInventory(string toRemove)
    {
        toRemove = toRemove.Trim();

        if (toRemove.StartsWith("Nelly,", System.StringComparison.Ordinal))
        {
            toRemove = toRemove.Substring(6, toRemove.Length - 6);
        }

        theCalls.RemoveFromInventory(toRemove);
        yield return null;
    }

    /// <summary>
    /// knowsAllAboutLear is set only when all four lear...Correct flags are set. If any one is
    /// missing, Lear plays Appear instead, and the flag is not cleared here.
    /// </summary>
    public void CheckLear()
    {
        if (theCalls.GetFlag("learDestCorrect")
            && theCalls.GetFlag("learCruiseCorrect")
            && theCalls.GetFlag("learPromiseCorrect")
            && theCalls.GetFlag("learShipCorrect"))
        {
            theCalls.SetFlag("knowsAllAboutLear", true);
        }
        else
        {
            theCalls.DoAnimationForObject("Appear", "Lear");
        }
    }

    /// <summary>
    /// Passes the argument on unchanged, without the trimming or Nelly, stripping that the
    /// inventory coroutines do.
    /// </summary>
    IEnumerator TweenTransparency(string toTween)
    {
        theCalls.TweenTransparencies(toTween);
        yield return null;
    }

    /// <summary>
    /// True for trimmed text longer than two characters that starts with a lowercase c or i and
    /// whose second character is unchanged by char.ToUpper. Capitals pass that test, and so do
    /// digits and punctuation: cNelly, iKey and c12 pass, while cat, ci and Candle do not.
    /// </summary>
    bool IsInAgsNotation(string toTest)
    {
        toTest = toTest.Trim();

        if (toTest.Length > 2)
        {
            if ((toTest.StartsWith("c", System.StringComparison.Ordinal))
                    || (toTest.StartsWith("i", System.StringComparison.Ordinal)))
            {
                if (char.ToUpper(toTest[1]) == toTest[1])
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Passes the raw, untrimmed argument to NellyLookingDirection, with true as its second value.
    /// </summary>
    IEnumerator FaceLocation(string whereToFace)
    {
        theCalls.NellyLookingDirection(whereToFace, true);
        yield return null;
    }

    /// <summary>
    /// Expects who,animation; for example cNelly.ChangeView(Idle) arrives as Nelly,Idle. Fewer than
    /// two parts, an unknown object, or an object without an AnimationPicker do nothing, and parts
    /// after the second are ignored.
    /// </summary>
    IEnumerator ChangeView(string whoAndWhat)
    {
        whoAndWhat = whoAndWhat.Trim();

        char[] delimiterChars = { ',' };
        string[] parameters = whoAndWhat.Split(delimiterChars);

        if (parameters.Length >= 2)
        {
            string who = parameters[0].Trim();
            string anim = parameters[1].Trim();

            GameObject to = theCalls.GameObjectFind(who);
            if (to != null)
            {
                AnimationPicker tp = to.GetComponent<AnimationPicker>();
                if (tp != null)
                {
                    tp.ChangeAnimationStateOrDirectionOrBoth(anim);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// The argument counts in fortieths of a second: 40 waits 1 second and 100 waits 2.5. A
    /// positive wait is added to any time still left on the GUI timer. Two waits of 40 issued back
    /// to back therefore leave 2 seconds on it, and input is blocked for that whole total while
    /// this coroutine itself waits only its own second.
    /// </summary>
    IEnumerator Wait(string howLong)
    {
        float timeToWait = 0;
        if (float.TryParse(howLong, out timeToWait))
        {
            timeToWait = timeToWait / 40;
            if (timeToWait > 0)
            {
                float oldTimer = theGui.TimerForWait;
                if (oldTimer > 0)
                {
                    theGui.TimerForWait = theGui.TimerForWait + timeToWait;
                    
                }
                else
                {
                    theGui.TimerForWait = timeToWait;
                }
                theGui.StopTalkingVisualAndAudio(false);
                theCalls.BlockInputForSeconds(theGui.TimerForWait);
                yield return new WaitForSeconds(timeToWait);
            }
            else
            {
                // Zero or a negative count takes this path and hands that value to
                // SubtractTimeFromTimer instead of waiting. Text that does not parse as a number
                // does nothing at all.
                theGui.SubtractTimeFromTimer(timeToWait);
            }
        }
    }

    /// <summary>
    /// Clears displayed text, stores the angry fatMood and sets overrideFatsMood. It then restarts
    /// the Fat's dialogue through ChinaTownFatScript, but only when that object and component
    /// exist.
    /// </summary>
    public void ChangeFatAngry()
    {
        theGui.StopDisplayOfAnything();

        theCalls.SetSettingsString("fatMood", "angry");
        theCalls.SetFlag("overrideFatsMood", true);

        GameObject theFat = theCalls.GameObjectFind("Fat");
        if (theFat)
        {
            ChinaTownFatScript fatScript = theFat.GetComponent<ChinaTownFatScript>();
            if (fatScript)
            {
                fatScript.DoDialogue();
            }
        }
    }

   
    /// <summary>
    /// Shows a tutorial only for trimmed names longer than two characters; shorter or empty text is
    /// ignored.
    /// </summary>
    IEnumerator adviceIn(string whatAdvice)
    {
        whatAdvice = whatAdvice.Trim();

		if (whatAdvice.Length > 2) {
			TutorialManager.ShowTutorial (whatAdvice);
		}

        yield return null;
    }

    /// <summary>
    /// Turns off the first Collider found on the named object. A missing object or collider is
    /// skipped without any message.
    /// </summary>
    public void DisableCollider(string who)
    {
        GameObject to = theCalls.GameObjectFind(who);
        if (to != null)
        {
            Collider col = to.GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = false;
            }
        }
    }

    /// <summary>
    /// Accepted argument forms: x,y moves Nelly to that AGS position, passing 21 and false; x,y,who
    /// moves the named NPC, passing 2 as the last value; x,y,who,time passes the parsed time
    /// instead. Non-integer coordinates, an unparsable time, or fewer than two or more than four
    /// parts do nothing.
    /// </summary>
    IEnumerator WalkTo(string toWalkTo)
    {
        char[] delimiterChars = { ',' };
        string[] parameters = toWalkTo.Split(delimiterChars);

        if (parameters.Length >= 2)
        {
            string x = parameters[0].Trim();
            string y = parameters[1].Trim();

            int xCoord = 0;
            if (int.TryParse(x, out xCoord))
            {
                int yCoord = 0;
                if (int.TryParse(y, out yCoord))
                {
                    if (parameters.Length == 2)
                    {
                        theCalls.MoveNellyToAGSPosition(xCoord, yCoord, 21, false);
                    }
                    else if (parameters.Length == 3)
                    {
                        theCalls.MoveNPCToAGSPosition(xCoord, yCoord, parameters[2].Trim(), 2);
                    }
                    else if (parameters.Length == 4)
                    {
                        float time = 0;
                        if (float.TryParse(parameters[3].Trim(), out time))
                        {
                            theCalls.MoveNPCToAGSPosition(xCoord, yCoord, parameters[2].Trim(), time);
                        }
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Activates the named walkway group and sets VBPathEnabled together with it.
    /// </summary>
    IEnumerator ActivateWalkway(string walkwayName)
    {
        theCalls.ActivateWalkwayGroup(walkwayName);
        theCalls.SetFlag("VBPathEnabled", true);
        yield return null;
    }

    /// <summary>
    /// Only a whole number starts the room change; any other text is ignored.
    /// </summary>
    public void ChangeRoom(string no)
    {
        int noNo = 0;
        if (int.TryParse(no, out noNo))
        {
            StartCoroutine(ChangeRoomNow(noNo));
        }
    }

    /// <summary>
    /// Waits four seconds before loading, then uses the BackgroundEventsClass on this same
    /// GameObject, so that component must sit beside this one.
    /// </summary>
    IEnumerator ChangeRoomNow(int noNo)
    {
        yield return new WaitForSeconds(4);

        BackgroundEventsClass bge = gameObject.GetComponent<BackgroundEventsClass>();
        bge.LoadLevelForApp(noNo, false, 1);
    }

    public void DimLights()
    {
        theCalls.DimLights();
    }

    /// <summary>
    /// Fetches the next topics and clears displayed text before the new dialogue starts. EndSoli
    /// and GoBackToDialogue both come through here.
    /// </summary>
    public void GotoDialogue(string dia)
    {
        theGui.GetNextTopics();
        theGui.StopDisplayOfAnything();
        theCalls.DoDialogue(dia);
    }

    /// <summary>
    /// Non-numeric text is ignored; a number is passed to QueueLevelLoad rather than loaded here.
    /// </summary>
    public void GotoLevel(string lvl)
    {
        int lvlNr = 0;
        if (int.TryParse(lvl, out lvlNr))
        {
            theCalls.QueueLevelLoad(lvlNr);
        }
    }

    /// <summary>
    /// Reads a numeric setting, adds one and writes it back, so a setting at 3 becomes 4.
    /// AddAndCheckLear uses this for learStory.
    /// </summary>
    public void AddToParameter(string parameterName)
    {
        int parameter = theCalls.GetValueForSetting(parameterName);
        parameter++;
        theCalls.SetValueForSetting(parameterName, parameter);
    }

    /// <summary>
    /// Writes the flag straight to PersistentScript, whereas most methods here set flags through
    /// FunctionCalls.SetFlag.
    /// </summary>
    public void SetTrue(string parameter)
    {
        theAppInfos.Set(parameter, true);
    }

    public void SetFalse(string parameter)
    {
        theAppInfos.Set(parameter, false);
    }

    /// <summary>
    /// Looks PersistentScript up again from persist; it is the same component that Start stored in
    /// theAppInfos.
    /// </summary>
    public bool GetTrue(string parameter)
    {
        PersistentScript theInfos = persist.GetComponent<PersistentScript>();
        return (theInfos.Get(parameter));
    }

    /// <summary>
    /// Records the dialogue name that AlwaysDeactivate reads later. It must be called first, or
    /// AlwaysDeactivate finds no name and does nothing.
    /// </summary>
    public void SetCurrentDialogueName(string theName)
    {
        theAppInfos.SetSettingsString("currentDialogueName", theName);
    }

    /// <summary>
    /// Passes the dialogue last named through SetCurrentDialogueName and the parsed option number
    /// to AlwaysDisableNumberInDialogue. A missing stored name or a non-numeric number does
    /// nothing. HideGong calls this with 3.
    /// </summary>
    public void AlwaysDeactivate(string no)
    {
        string lastDiaName = theAppInfos.GetSettingsString("currentDialogueName");
        if (!string.IsNullOrEmpty(lastDiaName))
        {
            int tap = -1;
            if (int.TryParse(no, out tap))
            {
                theAppInfos.AlwaysDisableNumberInDialogue(lastDiaName, tap);
            }
        }
    }

    public void InvokeInCalls(string functionName)
    {
        theCalls.QueueInvokeInFunctionCalls(functionName);
    }

    /// <summary>
    /// Strips spaces and double quotes from both ends of the name and the argument, then starts the
    /// method by name with the argument as its only value. Unity looks that name up on this
    /// component, so only methods of this class can be reached this way.
    /// </summary>
    public void StartAGSCoroutine(string param, string param2)
    {
        param = param.Trim(trimmer);
        param2 = param2.Trim(trimmer);
        StartCoroutine(param, param2);
    }

    /// <summary>
    /// Same trimming as StartAGSCoroutine, for calls that carry no argument.
    /// </summary>
    public void StartSingleAGSCoroutine(string param)
    {
        param = param.Trim(trimmer);
        StartCoroutine(param);
    }

    /// <summary>
    /// A drink already in the inventory shows string 433 and queues the root dialogue: dLucky_root
    /// in level 4, dNancy_root in any other level. Otherwise the drink name is stored as
    /// currentDrink, which GetDrink reads later, and the dDrink_yesno dialogue starts.
    /// </summary>
    IEnumerator AddInventoryAndCheck(string toAdd)
    {
        toAdd = toAdd.Trim();

        if (toAdd.StartsWith("Nelly,", System.StringComparison.Ordinal))
        {
            toAdd = toAdd.Substring(6, toAdd.Length - 6);
        }

        if (theCalls.ObjectIsInInventory(toAdd))
        {
            theCalls.QueueDisplayStringWithNumber(433);
            if (PersistentScript.GetLoadedLevel() == 4)
            {
                theCalls.QueueDoDialogue("dLucky_root");
            }
            else
            {
                theCalls.QueueDoDialogue("dNancy_root");
            }
        }
        else
        {
            theCalls.SetSettingsString("currentDrink", toAdd);

            theCalls.DoDialogue("dDrink_yesno", 0, false);
        }
        yield return null;
    }

    /// <summary>
    /// Level 20 chooses dNancy_root and every other level dLucky_root, whereas the drink methods
    /// test for level 4 to choose dLucky_root.
    /// </summary>
    public void GoBackToDialogue()
    {
        int lvl = PersistentScript.GetLoadedLevel();
        if (lvl == 20)
        {
            GotoDialogue("dNancy_root");
        }
        else
        {
            GotoDialogue("dLucky_root");
        }
    }

    /// <summary>
    /// The argument is stored as inventoryCandle, which SwapCandleBack later exchanges with
    /// currentCandle. Candle is collected only when it is not already held, and Package is removed
    /// only when it is held; both inventory checks are made when this method runs.
    /// </summary>
    IEnumerator InventoryCandle(string toAdd)
    {
        theCalls.QueueBlockTouchEvent();

        theCalls.QueueWait(0.2f);
        theCalls.QueueSetFlag("NellyHasCandle", true);
        theCalls.MoveNellyToPosition(new Vector3(-5.554548f, -3.532072f, 21.99f));
        theCalls.QueueAnimationForProtagonist("LeftDownward");
        theCalls.QueueDoSynchronizedAnims("Nethers", "Nelly", "Interact", "Interact", 0.15f);
        theCalls.QueueWait(1.5f);
        theCalls.QueueAnimationForProtagonist("LeftDownward");
        if (!theCalls.ObjectIsInInventory("Candle"))
        {
            theCalls.QueueCollectToInventory("Candle");
        }
        if (theCalls.ObjectIsInInventory("Package"))
        {
            theCalls.QueueRemoveFromInventory("Package");
        }
        theCalls.SetSettingsString("inventoryCandle", toAdd);
        theCalls.QueueAnimationWithNameForObjectName("ModifiedIdle", "Nethers");
        theCalls.QueueUnblockTouchEvent();
        yield return null;
    }

    /// <summary>
    /// Restarts the count that AddAndCheckCourtQuestions tests.
    /// </summary>
    public void ResetCourtQuestions()
    {
        theCalls.SetValueForSetting("courtQuestions", 0);
    }

    /// <summary>
    /// enoughQuestions is set only on the call that brings the count to exactly 3, which is the
    /// third call after a reset. Later calls do not set it again, and nothing here clears it.
    /// </summary>
    public void AddAndCheckCourtQuestions()
    {
        int questions = theCalls.GetValueForSetting("courtQuestions");
        ++questions;
        theCalls.SetValueForSetting("courtQuestions", questions);

        if (questions == 3)
        {
            theCalls.SetFlag("enoughQuestions", true);
        }
    }

    public void AddWord()
    {
        int words = theCalls.GetValueForSetting("wordsKnown");
        ++words;
        theCalls.SetValueForSetting("wordsKnown", words);
    }

    public void ClearWordList()
    {
        theCalls.SetValueForSetting("wordsKnown", 0);
    }

    /// <summary>
    /// Starts the sequence on theSpry's TheSpryScript and does nothing if either is missing.
    /// CollectStickers ends by calling this.
    /// </summary>
    public void PlaySprySong()
    {
        GameObject theSpry = theCalls.GameObjectFind("theSpry");
        if (theSpry)
        {
            TheSpryScript script = theSpry.GetComponent<TheSpryScript>();
            if (script)
            {
                script.PrepareSequence();
            }
        }
    }

    /// <summary>
    /// Grades the wordsKnown count and then always resets it to 0. A count of 5 sets
    /// perfectWordKnowledge and removes the Word List; 1 to 4, or any count above 5, sets
    /// goodWordKnowledge; 0 sets horribleWordKnowledge. Each branch clears the other two flags, and
    /// a negative count changes no flag.
    /// </summary>
    public void CheckWord()
    {
        int words = theCalls.GetValueForSetting("wordsKnown");
        if (words == 5)
        {
            theCalls.SetFlag("perfectWordKnowledge", true);
            theCalls.SetFlag("goodWordKnowledge", false);
            theCalls.SetFlag("horribleWordKnowledge", false);
            theCalls.RemoveFromInventory("Word List");
        }
        else if (words > 0)
        {
            theCalls.SetFlag("perfectWordKnowledge", false);
            theCalls.SetFlag("goodWordKnowledge", true);
            theCalls.SetFlag("horribleWordKnowledge", false);
        }
        if (words == 0)
        { 
            theCalls.SetFlag("perfectWordKnowledge", false);
            theCalls.SetFlag("goodWordKnowledge", false);
            theCalls.SetFlag("horribleWordKnowledge", true);
        }
        theCalls.SetValueForSetting("wordsKnown", 0);
    }

    public void GiveWordList()
    {
        theCalls.GiveWordList();
    }

    /// <summary>
    /// Counts learStory up by one through AddToParameter; knowsAllAboutLear is set on the call that
    /// reaches exactly 4.
    /// </summary>
    public void AddAndCheckLear()
    {
        AddToParameter("learStory");
        if (theCalls.GetValueForSetting("learStory") == 4)
        {
            theCalls.SetFlag("knowsAllAboutLear", true);
        }
    }

    /// <summary>
    /// Starts the race on the background's RacesBG when both exist. DoRacing asks FunctionCalls to
    /// invoke a method named MoveSliders.
    /// </summary>
    public void MoveSliders()
    {
        GameObject theBG = theCalls.FindBackgroundObject();
        if (theBG != null)
        {
            RacesBG theScript = theBG.GetComponent<RacesBG>();
            if (theScript != null)
            {
                theScript.InitializeRace();
            }
        }
    }

    /// <summary>
    /// Hides Ships, shows Nethers, and moves the background's PositionFarRight to a fixed point
    /// when a BackgroundClassInteractive is found.
    /// </summary>
    public void DeactivateShipOverlay()
    {
        theCalls.MakeInvisible("Ships", true);
        theCalls.MakeVisible("Nethers");
        BackgroundClassInteractive myClassInt = theCalls.FindBackgroundClassInteractive();
        if (myClassInt)
        {
            myClassInt.PositionFarRight = new Vector3(13.032f, -1.784252f, 21.99f);
        }
    }

    /// <summary>
    /// Level 29 only shows string 4787. Every other level clears the GUI mode and runs the help
    /// dialogue of the TheSebastianScript on this same GameObject, if one is attached.
    /// </summary>
    public void SebastiansHelp()
    {
        if (PersistentScript.GetLoadedLevel() == 29)
        {
            theGui.StopDisplayOfAnything();
            theCalls.DisplayStringWithNumber(4787);
        }
        else
        {
            theGui.StopDisplayOfAnything();
            theGui.SetActiveMode(Gui.activeMode.Nothing);
            TheSebastianScript sebScript = gameObject.GetComponent<TheSebastianScript>();
            if (sebScript != null)
            {
                sebScript.SebastianHelpDialogue();
            }
        }
    }

    /// <summary>
    /// Blocks touch, clears text, and calls GetDrink after a delay: 0.7 s in level 4, where Lucky
    /// plays Interact first, and 0.3 s elsewhere. Invoke finds GetDrink by its name as a string, so
    /// the name must stay in step with the method.
    /// </summary>
    public void ServeDrink()
    {
        theCalls.BlockTouchEvents();
        theGui.StopDisplayOfAnything();
        if (PersistentScript.GetLoadedLevel() == 4)
        {
            theCalls.DoAnimationForObject("Interact", "Lucky");
            Invoke("GetDrink", 0.7f);
        }
        else
        {
            Invoke("GetDrink", 0.3f);
        }
    }

    /// <summary>
    /// Reads the currentDrink setting stored by AddInventoryAndCheck. Level 4 plays the
    /// slide-and-drink sequence and adds a reaction line for Crab, Houston, Tincture, Wheatgrass or
    /// Scotch; any other name gets no extra line. Other levels play the pour sequence. In both
    /// cases the drink is collected by a direct call, and the level's root dialogue follows the
    /// unblock.
    /// </summary>
    public void GetDrink()
    {
        theCalls.QueueBlockTouchEvent();
        string drinkToSet = theCalls.GetSettingsString("currentDrink");
        if (PersistentScript.GetLoadedLevel() == 4)
        {
            theCalls.DoInteractAnimation();
            theCalls.DoSound("glass_slide_bar","Lucky");

            theCalls.QueueWait(0.5f);
            theCalls.QueueDisplayStringWithNumber(444);

            theCalls.QueueAnimationForProtagonist("RightUpward");
            theCalls.QueueWait(0.1f);
            theCalls.QueueAnimationForProtagonist("Drink");
            theCalls.QueueWait(0.1f);
            theCalls.QueueDisplayStringWithNumber(4965);
            theCalls.QueueWait(0.2f);
            theCalls.QueueAnimationForProtagonist("RightUpward");
            if (drinkToSet == "Crab")
            {
                theCalls.QueueDisplayStringWithNumber(4967);
            }
            else if (drinkToSet == "Houston")
            {
                theCalls.QueueDisplayStringWithNumber(4968);
            }
            else if (drinkToSet == "Tincture")
            {
                theCalls.QueueDisplayStringWithNumber(4970);
            }
            else if (drinkToSet == "Wheatgrass")
            {
                theCalls.QueueDisplayStringWithNumber(4971);
            }
            else if (drinkToSet == "Scotch")
            {
                theCalls.QueueDisplayStringWithNumber(4969);
            }
            theCalls.CollectToInventory(drinkToSet);
        }
        else
        {
            theCalls.MoveNellyToPosition(new Vector3(3, -4.93f, 21.99f));
            theCalls.QueueAnimationForProtagonist("Upward");
            theCalls.QueueDoSoundEffect("drink_pour");
            theCalls.QueueWait(1);
            theCalls.QueueHalflongInteractAnimation();
            theCalls.CollectToInventory(drinkToSet);
            theCalls.QueueWait(0.2f);
            theCalls.QueueAnimationForProtagonist("LeftUpward");

            theCalls.QueueDoStepBackwardsToPositionWithSize(new Vector3(4.53f, -5.36f, 21.5f), 0.93f, 0.5f);
            theCalls.QueueDisplayStringWithNumber(445);
        }
        theCalls.QueueUnblockTouchEvent();
        if (PersistentScript.GetLoadedLevel() == 4)
        {
            theCalls.QueueDoDialogue("dLucky_root");
        }
        else
        {
            theCalls.QueueDoDialogue("dNancy_root");
        }
    }

    void SwitchBackLucky()
    {
        theCalls.DoAnimationForObject("Idle", "Lucky");
    }

    /// <summary>
    /// Rotates which of seb1 to seb4 is set. If seb4 is already set, nothing changes. Otherwise
    /// every set flag among seb1 to seb3 is cleared and the one after the highest of them is set,
    /// starting at seb1 when none was set. For example, seb2 set gives seb3, and seb1 and seb3 both
    /// set gives seb4.
    /// </summary>
    public void SetSeb()
    {
        if (theAppInfos.Get("seb4"))
        {
            return;
        }
        int setSeb = 0;
        for (int i = 1; i <= 4; i++)
        {
            string theSeb = "seb" + i;
            if (theAppInfos.Get(theSeb))
            {
                setSeb = i + 1;
                theAppInfos.Set(theSeb, false);
            }
        }
        if ((setSeb == 5) || (setSeb == 0))
        {
            setSeb = 1;
        }
        theAppInfos.Set("seb" + setSeb, true);
    }

    /// <summary>
    /// Queues Interact on Enid, then calls GetEnidGoing on GroatChambersEnidScript directly, if the
    /// object and the component exist.
    /// </summary>
    public void EnidDistracted()
    {
        theCalls.QueueAnimationWithNameForObjectName("Interact", "Enid");
        GameObject lyingEnid = theCalls.GameObjectFind("Enid");
        if (lyingEnid != null)
        {
            GroatChambersEnidScript gces = lyingEnid.GetComponent<GroatChambersEnidScript>();
            if (gces != null)
            {
                gces.GetEnidGoing();
            }
        }
    }

    public void EnidCheckBook()
    {
        theCalls.DoAnimationForObject("MAlt2", "Enid");
    }

    /// <summary>
    /// Hides Under Portrait and moves the background's PositionFarRight, in the same way as
    /// DeactivateShipOverlay.
    /// </summary>
    public void RemoveBlockGM()
    {
        theCalls.MakeInvisible("Under Portrait", true);
        BackgroundClassInteractive myClassInt = theCalls.FindBackgroundClassInteractive();
        if (myClassInt)
        {
            myClassInt.PositionFarRight = new Vector3(7.201129f, -4.547727f, 21.8f);
        }
    }

    public void CallGannet()
    {
        theCalls.CallGannet();
    }

    public void CommodorePoint()
    {
        theCalls.CommodorePoint();
    }

    /// <summary>
    /// Blocks touch both directly and through the queue before the pickup. Gannet is added to the
    /// inventory and collectedGannet set by direct calls, while hiding Gannet and Egg goes through
    /// Queue calls.
    /// </summary>
    public void CollectGannet()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueBlockTouchEvent();
        theCalls.MoveNellyToPosition(new Vector3(5.973845f, -3.611325f, 21.99f));
        theCalls.QueueAnimationForProtagonist("RightDownward");
        theCalls.QueueWait(0.3f);
        theCalls.QueueHalflongCrouchAnimation();
        theCalls.QueuePlop();
        theCalls.CollectToInventory("Gannet");
        theCalls.QueueMakeInvisibleByName("Gannet");
        theCalls.QueueMakeInvisibleByName("Egg");
        theCalls.SetFlag("collectedGannet", true);
        theCalls.QueueWait(0.8f);
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// The final wait is twice the length of the CheckEgg animation, read when this method runs; a
    /// 1.5 s clip gives a 3 s wait before Gannet returns to Idle.
    /// </summary>
    public void CheckEgg()
    {
        float waitTime = theCalls.GetDurationOfAnimation("CheckEgg") * 2;
        theCalls.QueueAnimationWithNameForObjectName("ModifiedTalk", "Gannet");
        theCalls.QueueWait(0.2f);
        theCalls.QueueAnimationWithNameForObjectName("Interact", "Gannet");
        theCalls.QueueWait(waitTime);
        theCalls.QueueAnimationWithNameForObjectName("Idle", "Gannet");
    }

    /// <summary>
    /// Starts StartWalk on the NJ object, hides Nelly, and 0.8 s later NellySplash starts the
    /// NSplash object in the same way.
    /// </summary>
    public void NellyJump()
    {
        GameObject nellyJ = theCalls.GameObjectFind("NJ");
        if (nellyJ != null)
        {
            AnimationPicker ap = nellyJ.GetComponent<AnimationPicker>();
            if (ap != null)
            {
                ap.ChangeAnimationState("StartWalk");
            }
        }
        theCalls.MakeInvisible("Nelly", true);
        Invoke("NellySplash", 0.8f);
    }

    public void NellySplash()
    {
        GameObject nelSplash = theCalls.GameObjectFind("NSplash");
        if (nelSplash != null)
        {
            AnimationPicker ap = nelSplash.GetComponent<AnimationPicker>();
            if (ap != null)
            {
                ap.ChangeAnimationState("StartWalk");
            }
        }
    }

    /// <summary>
    /// Blocks touch, then a one-second wipe out, the change to SecondModifiedTalk while covered,
    /// and a one-second wipe in.
    /// </summary>
    public void NellyNavy()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationForProtagonist("RightDownward");
        theCalls.QueueAnimationForProtagonist("Idle");
        theCalls.QueueClockWipeOut(1);
        theCalls.QueueWait(1);
        theCalls.QueueAnimationForProtagonist("SecondModifiedTalk");
        theCalls.QueueWait(0.1f);
        theCalls.QueueClockWipeIn(1);
        theCalls.QueueWait(1);
    }

    /// <summary>
    /// Same wipe pattern as NellyNavy, with Alt1 as the animation played while covered.
    /// </summary>
    public void NellyNavyOut()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueClockWipeOut(1);
        theCalls.QueueWait(1);
        theCalls.QueueAnimationForProtagonist("Alt1");
        theCalls.QueueWait(0.5f);
        theCalls.QueueClockWipeIn(1);
        theCalls.QueueWait(1);
    }

    public void NellyNavySad()
    {
        theCalls.QueueBlockTouchEvent();
        theCalls.DoAnimationForObject("Interact", "Nelly");
    }

    public void NellyDoseFou()
    {
        theCalls.QueueInteractAnimation();
    }

    public void FouEat()
    {
        theCalls.ChangeAnimationOfObject("ModifiedIdle", "Fou", false);
        theCalls.ChangeAnimationOfObject("Interact", "Fou", false);
    }

    public void FouLookAway()
    {
        theCalls.ChangeAnimationOfObject("Idle", "Fou", false);
        theCalls.ChangeAnimationOfObject("ModifiedIdle", "Fou", false);
    }

    /// <summary>
    /// Runs only when Zandt exists. It turns and walks him left and moves him to a fixed point with
    /// 3.5, while Invoke turns Nelly after 1.3 s and greys Zandt's sprite after 1.8 s.
    /// </summary>
    public void ZandtWalkAway()
    {
        GameObject zandt = theCalls.GameObjectFind("Zandt");
        if (zandt != null)
        {
            theCalls.QueueBlockTouchEvent();
            theCalls.QueueAnimationWithNameForObject("Left", zandt);
            theCalls.QueueAnimationWithNameForObject("Walk", zandt);
            Invoke("ZandtShadow", 1.8f);
            Invoke("TurnNellyLeftUp", 1.3f);
            theCalls.MoveNPCToPosition(new Vector3(-16, -3.63f, 21.5f), "Zandt", 3.5f);
            theCalls.QueueUnblockTouchEvent();
        }
    }

    void TurnNellyLeftUp()
    {
        theCalls.DoAnimationForObject("LeftUpward", "Nelly");
    }

    /// <summary>
    /// Tints the sprite to 60 percent grey at full opacity when Zandt and its SpriteRenderer exist.
    /// </summary>
    void ZandtShadow()
    {
        GameObject zandt = theCalls.GameObjectFind("Zandt");
        if (zandt)
        {
            SpriteRenderer spriteRenderer = zandt.GetComponent<SpriteRenderer>();
            if (spriteRenderer)
            {
                spriteRenderer.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            }
        }
    }

    public void GullBEat()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationForProtagonist("LeftUpward");
        theCalls.QueueAnimationForProtagonist("Interact");
        theCalls.QueueWait(0.3f);
        theCalls.QueueAnimationWithNameForObjectName("Interact", "GullB");
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// GullB is moved to a fixed point with 2.5 between its queued animation and GullA's Alt3.
    /// </summary>
    public void GullBRun()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationWithNameForObjectName("ModifiedInteract", "GullB");
        theCalls.MoveObjectToPosition("GullB", new Vector3(25, -4, 21.9f), 2.5f);
        theCalls.QueueAnimationWithNameForObjectName("Alt3", "GullA");
        theCalls.QueueUnblockTouchEvent();
    }

    public void ThumbsUp()
    {
        theCalls.ThumbsUp();
    }

    /// <summary>
    /// Resets Rackham to Idle and, after 0.2 s, runs the whole give exchange between Rackham and
    /// Nelly as a single QueueGeneralGive call.
    /// </summary>
    public void RackhamGive()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationWithNameForObjectName("Idle", "Rackham");
        theCalls.QueueWait(0.2f);
        theCalls.QueueGeneralGive("Rackham", "Nelly", "ModifiedInteract", "Interact", 0.45f, new Vector3(-1.92f, -5.33f, 21), new Vector3(-2.5f, -5.420703f, 21), 0.758f, "Right", "RightDownward");
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Sets gotMap and turns the map on through the static NCGUI.
    /// </summary>
    public void EnableMap()
    {
        theCalls.SetFlag("gotMap", true);
        NCGUI.EnableMap();
    }

    public void RackhamTellLever()
    {
        GameObject lever = theCalls.GameObjectFind("Lever");
        if (lever)
        {
            WorkshopLeverScript leverScript = lever.GetComponent<WorkshopLeverScript>();
            if (leverScript)
            {
                leverScript.RenameObject(183);
            }
        }
    }

    public void RackhamStartWork()
    {
        theCalls.ChangeAnimationOfObject("Interact", "Rackham", false);
    }

    /// <summary>
    /// Calls GetDrink at once, without ServeDrink's delay, touch blocking or text clearing.
    /// </summary>
    public void CavendishDrink()
    {
        theCalls.DoAnimationForObject("Interact", "Cavendish");
        GetDrink();
    }

    /// <summary>
    /// Starts Lear's Interact and the tLaunch trigger on Launch Anim, then the Wheel animation 0.8
    /// s later through MoveWheel.
    /// </summary>
    public void LaunchSanitania()
    {
        theCalls.ChangeAnimationOfObject("Interact", "Lear", false);
        theCalls.TriggerAnimation("Launch Anim", "tLaunch");
        Invoke("MoveWheel", 0.8f);
    }

    void MoveWheel()
    {
        theCalls.ChangeAnimationOfObject("Interact", "Wheel", false);
    }

    public void ZandtShowWatch()
    {
        theCalls.DoAnimationForObject("ModifiedInteract", "Zandt");
    }

    /// <summary>
    /// Clears text and blocks touch, then hands over to the background object's CourtRoomBG; if
    /// either is missing, nothing more happens.
    /// </summary>
    public void FinalSentences()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            CourtRoomBG script = bg.GetComponent<CourtRoomBG>();
            if (script)
            {
                script.FinalSentences();
            }
        }
    }

    /// <summary>
    /// Same hand-over pattern as FinalSentences, calling HealLearNew on the background's
    /// SanitaniaBG.
    /// </summary>
    public void HealLear()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            SanitaniaBG script = bg.GetComponent<SanitaniaBG>();
            if (script)
            {
                script.HealLearNew();
            }
        }
    }

    /// <summary>
    /// Same pattern as HealLear, calling DontHealLear on SanitaniaBG.
    /// </summary>
    public void DontHealLear()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            SanitaniaBG script = bg.GetComponent<SanitaniaBG>();
            if (script)
            {
                script.DontHealLear();
            }
        }
    }

    /// <summary>
    /// Same pattern, calling LowmanAboutPicture on the background's PubBG.
    /// </summary>
    public void LowmanAboutPicture()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            PubBG script = bg.GetComponent<PubBG>();
            if (script)
            {
                script.LowmanAboutPicture();
            }
        }
    }

    public void GoBandORoot()
    {
        theGui.StopDisplayOfAnything();
        theCalls.DoDialogue("dBandO_root");
    }

    public void ExchangeCandles()
    {
        theCalls.ExchangeCandles();
    }

    public void GroatBangHammer()
    {
        theCalls.GroatBangHammer();
    }

    /// <summary>
    /// Four seconds later StartDoorTimer2 clears stopDoorTimer on the VanZandtOfficeBG background,
    /// if one exists at that moment.
    /// </summary>
    public void StartDoorTimer()
    {
        Invoke("StartDoorTimer2", 4);
    }

    void StartDoorTimer2()
    {
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg != null)
        {
            VanZandtOfficeBG bgScript = bg.GetComponent<VanZandtOfficeBG>();
            if (bgScript != null)
            {
                bgScript.stopDoorTimer = false;
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so which is 1, 2 or 3 and selects
    /// the Boo clip of that number under AudioEffects in Resources. The clip plays only if Crowd
    /// exists and the clip loads. An even pick, which here means 2, plays Interact on Boo
    /// Animation, and odd picks play ModifiedInteract. The remaining calls run in every case.
    /// </summary>
    public void CourtBooing()
    {
        int which = Random.Range(1, 4);
        if (which == 4)
        {
            which = 3;
        }
        GameObject crowd = theCalls.GameObjectFind("Crowd");
        if (crowd)
        {
            AudioSource aSource = crowd.GetComponent<AudioSource>();
            AudioClip aClip = (AudioClip)Resources.Load("AudioEffects/Boo" + PersistentScript.IntToString(which));
            if (aClip != null)
            {
                aSource.PlayOneShot(aClip);
            }
        }
        if (which % 2 == 0)
        {
            theCalls.ChangeAnimationOfObject("Interact", "Boo Animation", false);
        }
        else
        {
            theCalls.ChangeAnimationOfObject("ModifiedInteract", "Boo Animation", false);
        }
        theCalls.PlayBooFromAudioFolder();
        theCalls.ChangeAnimationOfObject("Alt1", "Rehab", false);
        theCalls.ChangeAnimationOfObject("Alt1", "Lowman", false);
    }

    /// <summary>
    /// Level 13 takes the VanZandt path and any other level the Melly path. On its first run each
    /// path swaps dialogue options once, enabling 6 and disabling 5 in dZandt_root or enabling 8
    /// and disabling 7 in dMelly_root, and sets a flag so later calls skip the swap. Both paths end
    /// by clearing the GUI mode and queuing level 38.
    /// </summary>
    public void PlayAmputation()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("vanZandtDistracted", false);
        if (PersistentScript.GetLoadedLevel() == 13)
        {
            theCalls.SetSettingsString("AmpPlayer", "VanZandt");

            if (!theCalls.GetFlag("amp5disabled"))
            {
                theCalls.EnableNumberInDialogue("dZandt_root", 6);
                theCalls.DisableNumberInDialogue("dZandt_root", 5);
                theCalls.SetFlag("amp5disabled", true);
            }

            theCalls.DoAnimationForObject("Idle", "Zandt");
        }
        else
        {
            theCalls.SetSettingsString("AmpPlayer", "Melly");

            if (!theCalls.GetFlag("amp7disabled"))
            {
                theCalls.EnableNumberInDialogue("dMelly_root", 8);
                theCalls.DisableNumberInDialogue("dMelly_root", 7);
                theCalls.SetFlag("amp7disabled", true);
            }
            theCalls.DoAnimationForObject("Idle", "Melly");
        }

		theGui.SetActiveMode(Gui.activeMode.Nothing);
		theCalls.QueueLevelLoad(38);
    }

    public void TransformCoot()
    {
        theCalls.QueueAnimationWithNameForObjectName("Appear", "Sebastian");
    }

    public void MonoSwitchesSides()
    {
        theGui.ShowVideo("battle");
    }

    /// <summary>
    /// Lear's move to a fixed point and his change to SecondModifiedIdle sit between a 0.5 wipe out
    /// and a 0.5 wipe in, each wrapped in 0.7 s waits.
    /// </summary>
    public void HealLearOld()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueClockWipeOut(0.5f);
        theCalls.QueueWait(0.7f);
        theCalls.QueueBeamObjectToPosition("Lear", new Vector3(-3.93f, -2.94f, 20.1f));
        theCalls.QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Lear");
        theCalls.QueueWait(0.7f);
        theCalls.QueueClockWipeIn(0.5f);
        theCalls.QueueUnblockTouchEvent();
    }
    
    /// <summary>
    /// Shows the poster and sets posterVisible before the fleet video starts.
    /// </summary>
    public void ShowFleetVideo()
    {
        theCalls.MakeVisible("Poster");
        theCalls.SetFlag("posterVisible", true);
        theGui.ShowVideo("fleet");
    }

    public void RenameLowman()
    {
        GameObject lowman = theCalls.GameObjectFind("Lowman");
        if (lowman != null)
        {
            ObjectInteractive oi = lowman.GetComponent<ObjectInteractive>();
            if (oi != null)
            {
                oi.RenameObject(747);
            }
        }
    }

    public void LowmanDrink()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueHalflongInteractAnimation();
        theCalls.QueueAnimationWithNameForObjectName("Appear", "Lowman");
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Collects Barrel Clue by a direct call between the queued animation and the one-second wait.
    /// </summary>
    public void CollectFridaysNote()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueHalflongInteractAnimation();
        theCalls.CollectToInventory("Barrel Clue");
        theCalls.QueueWait(1);
        theCalls.QueueUnblockTouchEvent();
    }

    public void OpenDoor()
    {
    }

    public void SqueezeThrough()
    {
        theCalls.ChangeAnimationOfObject("Interact", "Sebastian", false);
        theCalls.QueueWait(2);
        theCalls.QueueMakeInvisibleByName("junk_wb_bird");
    }

    /// <summary>
    /// Swaps the closed door for the open one, plays the door sound and sets beenInJunkShopBefore.
    /// It then returns control to Nelly: her mover, if found, is enabled and reset, and both
    /// movement and direction locks on her AnimationPicker are lifted. changSleeping is cleared,
    /// and the touch unblock comes last.
    /// </summary>
    public void OpenJunkDoor()
    {
        theCalls.MakeInvisible("DoorClosed", true);
        theCalls.MakeVisible("Door");
        theCalls.DoDoorSound();
        theCalls.SetFlag("beenInJunkShopBefore", true);
        MoveObject moveScript = theCalls.GetNellyMover();
        if (moveScript)
        {
            moveScript.enabled = true;
            moveScript.Reset();
        }
        AnimationPicker ap = theCalls.GetNellyPicker();
        ap.DeactivateMovement = false;
        ap.DeactivateDirectionChange = false;
        theCalls.SetFlag("changSleeping", false);
        theCalls.QueueUnblockTouchEvent();
    }

    public void WalkAway()
    {
        theCalls.MoveNellyToPosition(new Vector3(4.2f, -7.25f, 21.9f));
        theCalls.QueueAnimationForProtagonist("RightDownward");
    }

    public void ShowMovieInJunkShop()
    {
        theCalls.ShowMovieInJunkShop();
    }

    /// <summary>
    /// Exchanges the inventoryCandle and currentCandle settings, so A and B become B and A. It then
    /// clears currentCandleMelty, walks Nelly to a fixed point, resets the active inventory item,
    /// and replaces Candle with Candle Melty.
    /// </summary>
    public void SwapCandleBack()
    {
        theCalls.BlockTouchEvents();
        string currentInventory = theCalls.GetSettingsString("inventoryCandle");
        string candleExchange = theCalls.GetSettingsString("currentCandle");
        theCalls.SetSettingsString("inventoryCandle", candleExchange);
        theCalls.SetSettingsString("currentCandle", currentInventory);
        theCalls.SetFlag("currentCandleMelty", false);
        theCalls.MoveNellyToPosition(new Vector3(7.954185f, -4.162305f, 21.9f));
        theCalls.QueueAnimationForProtagonist("Downward");
        theCalls.QueueInteractAnimation();
        theCalls.QueueDisplayStringWithNumber(3889);
        theCalls.ResetActiveItemInInventory();
        theCalls.QueueRemoveFromInventory("Candle");
        theCalls.CollectToInventory("Candle Melty");
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Apart from the wipe, this disables option 3 of the current dialogue through
    /// AlwaysDeactivate, which needs a dialogue name set earlier with SetCurrentDialogueName.
    /// GongHidden and the Gong item are set by direct calls, gotGong through the queue.
    /// </summary>
    public void HideGong()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueClockWipeOut(0.5f);
        theCalls.DoSound("gong", "Fat");
        theCalls.QueueWait(1.5f);
        theCalls.SetFlag("GongHidden", true);
        theCalls.QueueMakeInvisibleByName("Gong");
        theCalls.QueueSetFlag("gotGong", true);
        theCalls.CollectToInventory("Gong");

        AlwaysDeactivate("3");
        theCalls.QueueClockWipeIn(0.5f);
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Unlike MakeInvisible, this does no trimming or Nelly, stripping.
    /// </summary>
    IEnumerator HideObject(string toHide)
    {
        theCalls.MakeInvisible(toHide, true);
        yield return null;
    }

    /// <summary>
    /// Disables Naranja's collider, fades it out and turns Nelly downward.
    /// </summary>
    public void HideNaranja()
    {
        theCalls.DisableCollider("Naranja");
        theCalls.FadeOutObject("Naranja");
        theCalls.DoAnimationForObject("Downward", "Nelly");
    }

    public void HideChica()
    {
        theCalls.DisableCollider("Chica");
        theCalls.FadeOutObject("Chica");
    }

    public void ActTwoCheck()
    {
        theCalls.ActTwoCheck();
    }

    public void MoveLucasOut()
    {
        theCalls.SetFlag("lucasInvisible", true);
        theCalls.ChangeAnimationOfObject("Interact", "Lucas(backer)", false);
        theCalls.DoSound("lucas_run_stereo", "Lucas(backer)");
    }

    /// <summary>
    /// Sets the cutscene setting to 7 before queuing level 10.
    /// </summary>
    public void GotoActThree()
    {
        theCalls.SetValueForSetting("cutscene", 7);
        theCalls.QueueLevelLoad(10);
    }
    
    /// <summary>
    /// Walks Nelly over and queues Mono's Interact and three lines, then a 2 s wait and the
    /// unblock, with level 24 queued last.
    /// </summary>
    public void Zapalot()
    {
        theCalls.BlockTouchEvents();
        theCalls.MoveNellyToPosition(new Vector3(3.86f, -3.71f, 21.9f));
        theCalls.QueueAnimationWithNameForObjectName("Interact", "Mono");
        theCalls.QueueDisplayStringWithNumber(2953);
        theCalls.QueueDisplayStringWithNumber(2954);
        theCalls.QueueDisplayStringWithNumber(2955);
        theCalls.QueueWait(2);
        theCalls.QueueUnblockTouchEvent();
        theCalls.QueueLevelLoad(24);
    }

    public void ShowAmputation()
    {
        theCalls.SetFlag("amputationVisible", true);
        theCalls.ChangeAnimationOfObject("SecondModifiedInteract", "Melly", false);
    }

    public void ActivateSebastian()
    {
        theCalls.ActivateSebastian();
    }

    /// <summary>
    /// Collects Sticker directly between the queued crouch and the unblock, then starts the Spry
    /// sequence through PlaySprySong.
    /// </summary>
    public void CollectStickers()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueHalflongCrouchAnimation();
        theCalls.QueuePlop();
        theCalls.CollectToInventory("Sticker");
        theCalls.QueueUnblockTouchEvent();
        PlaySprySong();
    }
    
    /// <summary>
    /// Moves one step through sayingOne to sayingFour and back to sayingOne, and starts at
    /// sayingOne when none is set. Only the first set flag in that order is moved, so with
    /// sayingOne and sayingThree both set the result is sayingTwo and sayingThree.
    /// </summary>
    public void ChangeSaying()
    {
        if (theCalls.GetFlag("sayingOne"))
        {
            theCalls.SetFlag("sayingOne", false);
            theCalls.SetFlag("sayingTwo", true);
        }
        else if (theCalls.GetFlag("sayingTwo"))
        {
            theCalls.SetFlag("sayingTwo", false);
            theCalls.SetFlag("sayingThree", true);
        }
        else if (theCalls.GetFlag("sayingThree"))
        {
            theCalls.SetFlag("sayingThree", false);
            theCalls.SetFlag("sayingFour", true);
        }
        else if (theCalls.GetFlag("sayingFour"))
        {
            theCalls.SetFlag("sayingFour", false);
            theCalls.SetFlag("sayingOne", true);
        }
        else
        {
            theCalls.SetFlag("sayingOne", true);
        }
    }

    public void BecomeGroupie()
    {
        theCalls.BecomeGroupie();
    }

    public void NancyDisappear()
    {
        theCalls.NancyDisappear();
    }

    public void NellyStepForward()
    {
        theCalls.MoveNellyToPosition(new Vector3(7.29f, -5.12f, 21));
    }

    public void CameraToNelly()
    {
        theCalls.QueueMoveCameraToNelly(1);
    }

    /// <summary>
    /// Queues Ptarmigan's ModifiedInteract, then turns Nelly right and up around the waits before
    /// unblocking.
    /// </summary>
    public void PointGeyser()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationWithNameForObjectName("ModifiedInteract", "Ptarmigan");
        theCalls.QueueWait(0.6f);
        theCalls.QueueAnimationForProtagonist("Right");
        theCalls.QueueAnimationWithNameForObjectName("Idle", "Ptarmigan");
        theCalls.QueueWait(1);
        theCalls.QueueAnimationForProtagonist("RightUpward");
        theCalls.QueueUnblockTouchEvent();
    }

    public void PointVolcano()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueIdleAnimation();
        theCalls.QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Ptarmigan");
        theCalls.QueueWait(0.6f);
        theCalls.QueueAnimationWithNameForObjectName("Idle", "Ptarmigan");
        theCalls.QueueWait(1);
        theCalls.QueueUnblockTouchEvent();
    }
    
    /// <summary>
    /// First of four near-identical methods, one per attachment: hook, scupper, fork and grip. If
    /// any of the other three has flags is set, a fixed walk and interaction are queued, and each
    /// of those other items is removed and its flag cleared; every check is made when this method
    /// runs. Finally, string 2496 is queued when the flag for this method's own item is set.
    /// </summary>
    public void CollectHookAndGiveBack()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueDisplayStringWithNumber(2492);
        theCalls.QueueDisplayStringWithNumber(2493);
        if (theCalls.GetFlag("hasScupper")
            || theCalls.GetFlag("hasFork")
            || theCalls.GetFlag("hasGrip"))
        {
            theCalls.QueueDisplayStringWithNumber(2494);
            theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
            theCalls.QueueAnimationForProtagonist("Upward");
            theCalls.QueueInteractAnimation();
            theCalls.QueueDisplayStringWithNumber(2495);
            if (theCalls.GetFlag("hasScupper"))
            {
                theCalls.QueueRemoveFromInventory("Scupper");
                theCalls.QueueSetFlag("hasScupper", false);
            }
            if (theCalls.GetFlag("hasFork"))
            {
                theCalls.QueueRemoveFromInventory("Fork");
                theCalls.QueueSetFlag("hasFork", false);
            }
            if (theCalls.GetFlag("hasGrip"))
            {
                theCalls.QueueRemoveFromInventory("Grip");
                theCalls.QueueSetFlag("hasGrip", false);
            }
        }
        if (theCalls.GetFlag("hasHook"))
        {
            theCalls.QueueDisplayStringWithNumber(2496);
        }
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Same as CollectHookAndGiveBack, with Scupper as its own item.
    /// </summary>
    public void CollectScupperAndGiveBack()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueDisplayStringWithNumber(2492);
        theCalls.QueueDisplayStringWithNumber(2493);
        if (theCalls.GetFlag("hasHook")
            || theCalls.GetFlag("hasFork")
            || theCalls.GetFlag("hasGrip"))
        {
            theCalls.QueueDisplayStringWithNumber(2494);
            theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
            theCalls.QueueAnimationForProtagonist("Upward");
            theCalls.QueueInteractAnimation();
            theCalls.QueueDisplayStringWithNumber(2495);
            if (theCalls.GetFlag("hasHook"))
            {
                theCalls.QueueRemoveFromInventory("Hook");
                theCalls.QueueSetFlag("hasHook", false);
            }
            if (theCalls.GetFlag("hasFork"))
            {
                theCalls.QueueRemoveFromInventory("Fork");
                theCalls.QueueSetFlag("hasFork", false);
            }
            if (theCalls.GetFlag("hasGrip"))
            {
                theCalls.QueueRemoveFromInventory("Grip");
                theCalls.QueueSetFlag("hasGrip", false);
            }
        }
        if (theCalls.GetFlag("hasScupper"))
        {
            theCalls.QueueDisplayStringWithNumber(2496);
        }
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Same as CollectHookAndGiveBack, with Fork as its own item.
    /// </summary>
    public void CollectForkAndGiveBack()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueDisplayStringWithNumber(2492);
        theCalls.QueueDisplayStringWithNumber(2493);
        if (theCalls.GetFlag("hasHook")
            || theCalls.GetFlag("hasScupper")
            || theCalls.GetFlag("hasGrip"))
        {
            theCalls.QueueDisplayStringWithNumber(2494);
            theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
            theCalls.QueueAnimationForProtagonist("Upward");
            theCalls.QueueInteractAnimation();
            theCalls.QueueDisplayStringWithNumber(2495);
            if (theCalls.GetFlag("hasHook"))
            {
                theCalls.QueueRemoveFromInventory("Hook");
                theCalls.QueueSetFlag("hasHook", false);
            }
            if (theCalls.GetFlag("hasScupper"))
            {
                theCalls.QueueRemoveFromInventory("Scupper");
                theCalls.QueueSetFlag("hasScupper", false);
            }
            if (theCalls.GetFlag("hasGrip"))
            {
                theCalls.QueueRemoveFromInventory("Grip");
                theCalls.QueueSetFlag("hasGrip", false);
            }
        }
        if (theCalls.GetFlag("hasFork"))
        {
            theCalls.QueueDisplayStringWithNumber(2496);
        }
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Same as CollectHookAndGiveBack, with Grip as its own item.
    /// </summary>
    public void CollectGripAndGiveBack()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueDisplayStringWithNumber(2492);
        theCalls.QueueDisplayStringWithNumber(2493);
        if (theCalls.GetFlag("hasHook")
            || theCalls.GetFlag("hasScupper")
            || theCalls.GetFlag("hasFork"))
        {
            theCalls.QueueDisplayStringWithNumber(2494);
            theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
            theCalls.QueueAnimationForProtagonist("Upward");
            theCalls.QueueInteractAnimation();
            theCalls.QueueDisplayStringWithNumber(2495);
            if (theCalls.GetFlag("hasHook"))
            {
                theCalls.QueueRemoveFromInventory("Hook");
                theCalls.QueueSetFlag("hasHook", false);
            }
            if (theCalls.GetFlag("hasScupper"))
            {
                theCalls.QueueRemoveFromInventory("Scupper");
                theCalls.QueueSetFlag("hasScupper", false);
            }
            if (theCalls.GetFlag("hasFork"))
            {
                theCalls.QueueRemoveFromInventory("Fork");
                theCalls.QueueSetFlag("hasFork", false);
            }
        }
        if (theCalls.GetFlag("hasGrip"))
        {
            theCalls.QueueDisplayStringWithNumber(2496);
        }
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// First of four variants that record the chosen attachment in hookChosen and set hookOnArm. On
    /// the first call armOut is still false, so it is set and the arm is shown together with the
    /// chosen piece. Later calls only swap which piece is visible after Olafssen's Interact.
    /// </summary>
    public void ShowGrip()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("hookOnArm", true);
        theCalls.SetSettingsString("hookChosen", "Grip");
        if (!theCalls.GetFlag("armOut"))
        {
            theCalls.SetFlag("armOut", true);
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeVisibleByName("GloomholmVillage_arm");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
        }
        else
        {
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_grip");
        }
        theCalls.QueueUnblockTouchEvent();
    }
    
    /// <summary>
    /// Same as ShowGrip, with Hook as the chosen piece.
    /// </summary>
    public void ShowHook()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("hookOnArm", true);
        theCalls.SetSettingsString("hookChosen", "Hook");
        if (!theCalls.GetFlag("armOut"))
        {
            theCalls.SetFlag("armOut", true);
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeVisibleByName("GloomholmVillage_arm");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
        }
        else
        {
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_hook");
        }
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Same as ShowGrip, with Scupper shown through the GloomholmVillage_scuppermatic object.
    /// </summary>
    public void ShowScupper()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("hookOnArm", true);
        theCalls.SetSettingsString("hookChosen", "Scupper");
        if (!theCalls.GetFlag("armOut"))
        {
            theCalls.SetFlag("armOut", true);
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeVisibleByName("GloomholmVillage_arm");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
        }
        else
        {
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_fork");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_scuppermatic");
        }
        theCalls.QueueUnblockTouchEvent();
    }
    
    /// <summary>
    /// Same as ShowGrip, with Fork as the chosen piece.
    /// </summary>
    public void ShowFork()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("hookOnArm", true);
        theCalls.SetSettingsString("hookChosen", "Fork");
        if (!theCalls.GetFlag("armOut"))
        {
            theCalls.SetFlag("armOut", true);
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeVisibleByName("GloomholmVillage_arm");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_fork");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
        }
        else
        {
            theCalls.QueueAnimationWithNameForObjectName("Interact", "Olafssen");
            theCalls.QueueWait(1);
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_hook");
            theCalls.QueueMakeInvisibleByName("GloomholmVillage_grip");
            theCalls.QueueMakeVisibleByName("GloomholmVillage_fork");
        }
        theCalls.QueueUnblockTouchEvent();
    }
    
    public void MoveCameraToHelmetAndBack()
    {
        theCalls.MoveCameraToHelmetAndBack();
    }

    public void HelmetAndBack()
    {
        theCalls.HelmetAndBack();
    }

    public void Wrestle()
    {
        theCalls.SetFlag("helgaWrestling", true);
    }

    /// <summary>
    /// When saidNelly is set, it is cleared and string 1212 queued. The dEnid_root dialogue follows
    /// in either case, after the unblock.
    /// </summary>
    public void SayHej()
    {
        theCalls.BlockTouchEvents();
        theGui.StopDisplayOfAnything();
        if (theCalls.GetFlag("saidNelly"))
        {
            theCalls.SetFlag("saidNelly", false);
            theCalls.QueueDisplayStringWithNumber(1212);
        }
        theCalls.QueueUnblockTouchEvent();
        theCalls.QueueDoDialogue("dEnid_root");
    }

    /// <summary>
    /// Only clears displayed text; it does not call SetActiveMode.
    /// </summary>
    public void SetActiveModeToNothing()
    {
        theGui.StopDisplayOfAnything();
    }

    public void SayByeToFriday()
    {
        theCalls.SetFlag("saidGoodbyeToFriday", true);
        theGui.StopDisplayOfAnything();
        theCalls.QueueDisplayStringWithNumber(1452);
        theCalls.QueueAnimationWithNameForObjectName("Alt2", "Friday");
    }

    /// <summary>
    /// Helm is added by a direct call, while the animations and the helmet_fall sound are queued
    /// before it.
    /// </summary>
    public void SebastianGetsHelmet()
    {
        theCalls.BlockTouchEvents();
        theCalls.QueueAnimationWithNameForObjectName("Downward", "Nelly");
        theCalls.QueueWait(0.1f);
        theCalls.QueueAnimationWithNameForObjectName("SMAlt1", "Sebastian");
        theCalls.QueueWait(0.5f);
        theCalls.QueueAnimationWithNameForObjectName("Idle", "Sebastian");
        theCalls.QueueWait(2);
        theCalls.QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Nelly");
        theCalls.QueueDoSoundEffect("helmet_fall", "Sebastian");
        theCalls.QueueWait(0.1f);
        theCalls.QueueAnimationWithNameForObjectName("Interact", "Nelly");
        theCalls.CollectToInventory("Helm");
    }
    
    public void TakeOffHelmet()
    {
        theCalls.DoAnimationForObject("ModifiedAppear", "Nelly");
    }

    /// <summary>
    /// The camera target keeps the camera's current z and takes Baroness's x and y at the time of
    /// the call. Without a Baroness object there is no pan, but the 33: Volcano dialogue is still
    /// queued with 7.
    /// </summary>
    public void PanToBaroness()
    {
        theCalls.QueueWait(1);
        GameObject baroness = theCalls.GameObjectFind("Baroness");
        if (baroness != null)
        {
            theCalls.QueueMoveCamera(new Vector3(baroness.transform.position.x, baroness.transform.position.y, Camera.main.transform.position.z), 2);
        }
        theCalls.QueueDoDialogue("33: Volcano", 7);
    }

    /// <summary>
    /// Swaps the curtain objects with a sound right away, then queues the Voice animation, walks
    /// Nelly over, asks FunctionCalls to invoke WalkThroughCurtain, and queues level 5 two seconds
    /// later.
    /// </summary>
    public void OpenCurtain()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        theCalls.DoSound("curtainsOpenSound_2");
        theCalls.MakeInvisible("CurtainsClosed", true);
        theCalls.MakeVisible("CurtainsOpen");
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(0.1f);
        theCalls.QueueAnimationWithNameForObjectName("Interact", "Voice");
        theCalls.QueueBlockTouchEvent();
        theCalls.MoveNellyToPosition(new Vector3(6.46f, -3.1945f, 21.8f));
        theCalls.QueueAnimationForProtagonist("Right");
        theCalls.QueueInvokeInFunctionCalls("WalkThroughCurtain");
        theCalls.QueueWait(2);
        theCalls.QueueLevelLoad(5);
    }

    /// <summary>
    /// Clears text, blocks touch and the GUI mode, then starts the game on the background's
    /// WalkOfShameBG if both exist.
    /// </summary>
    public void DoCardGame()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        theGui.SetActiveMode(Gui.activeMode.Nothing);
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            WalkOfShameBG bgScript = bg.GetComponent<WalkOfShameBG>();
            if (bgScript)
            {
                bgScript.DoGame();
            }
        }
    }

    public void MuseTalk()
    {
        theCalls.BlockTouchEvents();
        theCalls.SetFlag("sprySingingFolk", true);
        theGui.StopDisplayOfAnything();
        theCalls.QueueDisplayStringWithNumber(872);
        theCalls.QueueDisplayStringWithNumber(873);
        theCalls.QueueDisplayStringWithNumber(874);
        theCalls.QueueDisplayStringWithNumber(875);
        theCalls.QueueDisplayStringWithNumber(876);
        theCalls.QueueDisplayStringWithNumber(877);
        theCalls.QueueDisplayStringWithNumber(878);
        theCalls.QueueDisplayStringWithNumber(879);
        theCalls.QueueInvokeInFunctionCalls("PlayVerseEleven");
        theCalls.QueueBlockTouchEvent();
        //Song magic
        theCalls.QueueWait(1);
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(5);
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(5);
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(5);
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(5);
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(5);
        theCalls.QueueInvokeInFunctionCalls("BreakSprySong");
        theCalls.QueueDisplayStringWithNumber(880);
        theCalls.QueueWait(1);
        theCalls.QueueInvokeInFunctionCalls("PlayVerseEleven");
        theCalls.QueueBlockTouchEvent();
        theCalls.QueueWait(3);
        theCalls.QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Both paths show string 1524. With NellyHasWrongCandle set, two more lines follow and Nethers
    /// returns to ModifiedIdle; otherwise the dCandles dialogue starts after the unblock.
    /// </summary>
    public void CheckCandleSwap()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        if (theCalls.GetFlag("NellyHasWrongCandle"))
        {
            theCalls.QueueDisplayStringWithNumber(1524);
            theCalls.QueueAnimationForProtagonist("Downward");
            theCalls.QueueWait(0.1f);
            theCalls.QueueDisplayStringWithNumber(5096);
            theCalls.QueueDisplayStringWithNumber(5097);
            theCalls.QueueAnimationWithNameForObjectName("ModifiedIdle", "Nethers");
            theCalls.QueueUnblockTouchEvent();
        }
        else
        {
            theCalls.QueueDisplayStringWithNumber(1524);
            theCalls.QueueUnblockTouchEvent();
            theCalls.QueueDoDialogue("dCandles");
        }
    }

    public void Alarm()
    {
        theGui.StopDisplayOfAnything();
    }

    /// <summary>
    /// Maps the scope setting to the overlay to fade in: Lens, Empty, Tug and Dreadnought give
    /// lensScope, emptyScope, tugScope and dreadnoughtScope. Any other value leaves the name empty.
    /// </summary>
    public void MellyCheckGlass()
    {
        theCalls.BlockTouchEvents();
        theCalls.DoAnimationForObject("Interact", "Melly");
        string whichScope = theCalls.GetSettingsString("scope");
        string fadeInName = string.Empty;
        if (whichScope.Equals("Lens"))
        {
            fadeInName = "lensScope";
        }
        if (whichScope.Equals("Empty"))
        {
            fadeInName = "emptyScope";
        }
        if (whichScope.Equals("Tug"))
        {
            fadeInName = "tugScope";
        }
        // The else belongs only to this Dreadnought test. So underAttack is cleared, when set, for
        // every scope except Dreadnought, and turnedOffAlarm is then set if gotSword is set.
        if (whichScope.Equals("Dreadnought"))
        {
            fadeInName = "dreadnoughtScope";
        }
        else if (theCalls.GetFlag("underAttack"))
        {
            theCalls.SetFlag("underAttack", false);
            if (theCalls.GetFlag("gotSword") && !theCalls.GetFlag("turnedOffAlarm"))
            {
                theCalls.SetFlag("turnedOffAlarm", true);
            }
        }
        // The overlay fade-in and the change of the light to 0.05 are both given 0.7.
        theCalls.FadeInObject(fadeInName, 0.7f);
        GameObject lSource = theCalls.GameObjectFind("Directional light");
        if (lSource)
        {
            LightScript lScript = lSource.GetComponent<LightScript>();
            if (lScript)
            {
                lScript.SetLightIntensity(0.05f, 0.7f);
                lScript.Unsuspend();
            }
        }
        // The follow-up is chosen by the dreadnoughtScope flag, not by the scope setting read
        // above; either one runs 2.9 s later through Invoke.
        if (theCalls.GetFlag("dreadnoughtScope"))
        {
            Invoke("MellyUncheckGlassTerror", 2.9f);
        }
        else
        {
            Invoke("MellyUncheckGlass", 2.9f);
        }
    }

    /// <summary>
    /// Uses the same scope mapping as MellyCheckGlass, fades that overlay out with 0.5, returns the
    /// light to its StandardBrightness, and ends on Melly's ModifiedIdle.
    /// </summary>
    public void MellyUncheckGlass()
    {
        string whichScope = theCalls.GetSettingsString("scope");
        string fadeInName = string.Empty;
        if (whichScope.Equals("Lens"))
        {
            fadeInName = "lensScope";
        }
        if (whichScope.Equals("Empty"))
        {
            fadeInName = "emptyScope";
        }
        if (whichScope.Equals("Tug"))
        {
            fadeInName = "tugScope";
        }
        if (whichScope.Equals("Dreadnought"))
        {
            fadeInName = "dreadnoughtScope";
        }
        theCalls.FadeOutObject(fadeInName, 0.5f);
        GameObject lSource = theCalls.GameObjectFind("Directional light");
        if (lSource)
        {
            LightScript lScript = lSource.GetComponent<LightScript>();
            if (lScript)
            {
                lScript.SetLightIntensity(lScript.StandardBrightness, 0.5f);
                lScript.Unsuspend();
            }
        }
        theCalls.DoAnimationForObject("ModifiedIdle", "Melly");
    }
    /// <summary>
    /// Variant of MellyUncheckGlass that passes 0.7 for the fade and the light and ends on
    /// ModifiedInteract.
    /// </summary>
    public void MellyUncheckGlassTerror()
    {
        string whichScope = theCalls.GetSettingsString("scope");
        string fadeInName = string.Empty;
        if (whichScope.Equals("Lens"))
        {
            fadeInName = "lensScope";
        }
        if (whichScope.Equals("Empty"))
        {
            fadeInName = "emptyScope";
        }
        if (whichScope.Equals("Tug"))
        {
            fadeInName = "tugScope";
        }
        if (whichScope.Equals("Dreadnought"))
        {
            fadeInName = "dreadnoughtScope";
        }
        theCalls.FadeOutObject(fadeInName, 0.7f);
        GameObject lSource = theCalls.GameObjectFind("Directional light");
        if (lSource)
        {
            LightScript lScript = lSource.GetComponent<LightScript>();
            if (lScript)
            {
                lScript.SetLightIntensity(lScript.StandardBrightness, 0.7f);
                lScript.Unsuspend();
            }
        }
        theCalls.DoAnimationForObject("ModifiedInteract", "Melly");
    }

    public void GiveChartToNelly()
    {
        theCalls.GiveChartToNelly();
    }

    public void FadeOutMusic()
    {
        theCalls.DuckToSilence();
    }

    public void FadeInMusic()
    {
        theCalls.UndoDuckToSilence();
    }

    /// <summary>
    /// Sets confusionShowedCandles before calling DetermineFatMood(true) on the background's
    /// ChinaTownBG, if both exist.
    /// </summary>
    public void DoSniff()
    {
        theCalls.SetFlag("confusionShowedCandles", true);
        GameObject bg = theCalls.FindBackgroundObject();
        if (bg)
        {
            ChinaTownBG bgScript = bg.GetComponent<ChinaTownBG>();
            if (bgScript)
            {
                bgScript.DetermineFatMood(true);
            }
        }
    }

    public void FatGive()
    {
        theCalls.FatGive();
    }

    public void LowmanGive()
    {
        theCalls.LowmanGive();
    }

    public void GiveWill()
    {
        theCalls.GiveWill();
    }

    /// <summary>
    /// Calls HookNotActive on the Hook object's GVillageHookScript when both exist.
    /// </summary>
    public void DeactivateHook()
    {
        GameObject hook = theCalls.GameObjectFind("Hook");
        if (hook)
        {
            GVillageHookScript hookScript = hook.GetComponent<GVillageHookScript>();
            if (hookScript)
            {
                hookScript.HookNotActive();
            }
        }
    }

    public void GroatThink()
    {
        theCalls.DoAnimationForObject("Interact", "Groat");
    }

    public void ActivateSubtitles()
    {
        theCalls.ActivateSubtitles();
    }

    public void DeactivateSubtitles()
    {
        theCalls.DeactivateSubtitles();
    }

    public void DoBiscuitSong()
    {        
        theCalls.DoBiscuitSong();
    }

    /// <summary>
    /// Queues string 754 only when learCrazy is set; otherwise nothing happens.
    /// </summary>
    public void LearBye()
    {
        if (theCalls.GetFlag("learCrazy"))
        {
            theCalls.QueueDisplayStringWithNumber(754);
        }
    }

    public void PourCoffee()
    {
        theCalls.DoSound("drink_pour");
    }

    /// <summary>
    /// Cycles through four talks using aboutSebastianIndex. The stored value wraps from 4 to 0 and
    /// is then increased, so 0 gives talk 1, 2 gives talk 3, and 4 starts over at talk 1. Each talk
    /// queues its lines and dSebastian_root, then stores its own number. A stored value outside 0
    /// to 4 reaches default, and nothing is queued or stored.
    /// </summary>
    public void DoBloodbeardTalk()
    {
        int tellBeardWhat = theCalls.GetValueForSetting("aboutSebastianIndex");
        if (tellBeardWhat == 4)
        {
            tellBeardWhat = 0;
        }
        ++tellBeardWhat;
        switch (tellBeardWhat)
        {
            case 1:
                theCalls.QueueDisplayStringWithNumber(554);
                theCalls.QueueDisplayStringWithNumber(555);
                theCalls.QueueDisplayStringWithNumber(556);
                theCalls.QueueDisplayStringWithNumber(557);
                theCalls.QueueDisplayStringWithNumber(558);
                theCalls.QueueDoDialogue("dSebastian_root");
                theCalls.SetValueForSetting("aboutSebastianIndex", 1);
                break;
            case 2:
                theCalls.QueueDisplayStringWithNumber(559);
                theCalls.QueueDisplayStringWithNumber(560);
                theCalls.QueueDisplayStringWithNumber(561);
                theCalls.QueueDisplayStringWithNumber(562);
                theCalls.QueueDoDialogue("dSebastian_root");
                theCalls.SetValueForSetting("aboutSebastianIndex", 2);
                break;
            case 3:
                theCalls.QueueDisplayStringWithNumber(563);
                theCalls.QueueDisplayStringWithNumber(564);
                theCalls.QueueDisplayStringWithNumber(565);
                theCalls.QueueDisplayStringWithNumber(566);
                theCalls.QueueDisplayStringWithNumber(567);
                theCalls.QueueDisplayStringWithNumber(568);
                theCalls.QueueDisplayStringWithNumber(569);
                theCalls.QueueDoDialogue("dSebastian_root");
                theCalls.SetValueForSetting("aboutSebastianIndex", 3);
                break;
            case 4:
                theCalls.QueueDisplayStringWithNumber(570);
                theCalls.QueueDisplayStringWithNumber(571);
                theCalls.QueueDisplayStringWithNumber(572);
                theCalls.QueueDisplayStringWithNumber(573);
                theCalls.QueueDisplayStringWithNumber(574);
                theCalls.QueueDoDialogue("dSebastian_root");
                theCalls.SetValueForSetting("aboutSebastianIndex", 4);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Queues Sorted Mail to appear and, one second later, asks FunctionCalls to invoke
    /// RubicundAdvice.
    /// </summary>
    public void ShowRubicundAdvice()
    {
        theCalls.QueueMakeVisibleByName("Sorted Mail");
        theCalls.QueueWait(1);
        theCalls.QueueInvokeInFunctionCalls("RubicundAdvice");
    }

    /// <summary>
    /// The camera position is copied before anything is queued, so after the 3 s wait the camera
    /// returns to where it was when this method ran.
    /// </summary>
    public void CameraToLowman()
    {
        Vector3 camPosition = Camera.main.transform.position;
        theCalls.QueueMoveCamera(new Vector3(2.4817f, -0.1809559f, 2));
        theCalls.QueueWait(3);
        theCalls.QueueMoveCamera(camPosition);
    }

    public void TugAchievement()
    {
        theCalls.ReportAchievement("Tug of War");
    }

    /// <summary>
    /// shillingWoeBeGone is set only while needKingsShilling is set; the switch to dWoebegone_root
    /// happens in both cases.
    /// </summary>
    public void EndSoli()
    {
        if (theCalls.GetFlag("needKingsShilling"))
        {
            theCalls.SetFlag("shillingWoeBeGone", true);
        }
        GotoDialogue("dWoebegone_root");
    }

    public void CheckFatReallyAngry()
    {
    }

    /// <summary>
    /// allDoped chooses between strings 293 to 300 and the single string 301. Both paths then turn
    /// Nelly and ask FunctionCalls to invoke MoveSliders.
    /// </summary>
    public void DoRacing()
    {
        theGui.StopDisplayOfAnything();
        theCalls.BlockTouchEvents();
        if (theCalls.GetFlag("allDoped"))
        {
            theCalls.QueueDisplayStringWithNumber(293);
            theCalls.QueueDisplayStringWithNumber(294);
            theCalls.QueueDisplayStringWithNumber(295);
            theCalls.QueueDisplayStringWithNumber(296);
            theCalls.QueueDisplayStringWithNumber(297);
            theCalls.QueueDisplayStringWithNumber(298);
            theCalls.QueueDisplayStringWithNumber(299);
            theCalls.QueueDisplayStringWithNumber(300);
        }
        else
        {
            theCalls.QueueDisplayStringWithNumber(301);
        }
        theCalls.QueueWait(0.2f);
        theCalls.QueueAnimationForProtagonist("LeftDownward");
        theCalls.QueueWait(0.5f);
        theCalls.QueueInvokeInFunctionCalls("MoveSliders");
    }

    public void RackhamTurnAway()
    {
        theCalls.DoAnimationForObject("Interact", "Rackham");
    }

    public void LearLessMad()
    {
        theCalls.DoAnimationForObject("ModifiedIdle", "Lear");
    }

    public void LearMad()
    {
        theCalls.DoAnimationForObject("ModifiedAppear", "Lear");
    }
}
