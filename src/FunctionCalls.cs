/*
 * A MonoBehaviour that scene scripts and the command parser call by method name to drive the game:
 * it finds scene objects by name, changes their animations and facing, moves the protagonist and
 * other objects, and handles inventory, dialogue, visibility, lights, sound, camera, wipes and
 * level loads. Most actions come in two forms: a direct one that acts at once, and a Queue one
 * that builds an AnimationStep and appends it to theBgEvents' after-movement queue so the steps
 * run in call order later. The cached components from Start, the background object and bci (found
 * lazily by FindBackgroundObject), the cached protagonist and the name cache objectCache are
 * shared by nearly every method. Vector3zero and Vector2.zero act as the "no position" result, so
 * a real point at the origin is treated the same as a failed lookup. Coordinates from the AGS
 * command layer go through AGSCoordinateToUnity before any movement.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public partial class FunctionCalls : MonoBehaviour {
    /// <summary>
    /// Name-to-object cache filled by GameObjectFind. Keys are the trimmed lookup names, only
    /// successful lookups are stored, and entries are removed only by ClearObjectCache, so an
    /// object found once keeps being returned after it is renamed or destroyed (Unity then makes it
    /// compare equal to null).
    /// </summary>
    private Dictionary<string, GameObject> objectCache = new Dictionary<string, GameObject>();
    /// <summary>
    /// Name used for protagonist lookups and for the name-based move, beam and layer helpers;
    /// FindProtagonist falls back to searching by this name when no object carries NellyTag.
    /// </summary>
    private const string ProtagonistName = "Nelly";
    /// <summary>
    /// Animation state names handed to AnimationPicker; InteractString also keys the interact clip
    /// in theAniLength, so the queued interact steps hold the queue for a fraction of that clip's
    /// length.
    /// </summary>
    private const string InteractString = "Interact";
    private const string IdleString = "Idle";
    /// <summary>
    /// Tag that FindProtagonist tries before any name search.
    /// </summary>
    private const string NellyTag = "NellyTag";
    private const string SebastianName = "Sebastian";
    /// <summary>
    /// Components taken from this same GameObject in Start. theInventory, theGui and theFileLoader
    /// are also re-fetched lazily by some methods when still null, so those methods work even if
    /// called before Start.
    /// </summary>
    private Inventory theInventory;
    private Gui theGui;
    private FileLoader theFileLoader;
    private AGSParser AGS;
    private PersistentScript persist;
    /// <summary>
    /// Sound player; the sound helpers fall back to the EffectsPlayer on persist's GameObject when
    /// this is still null.
    /// </summary>
    private EffectsPlayer soundFX;
    /// <summary>
    /// Cached background GameObject, set by FindBackgroundObject and cleared by
    /// ResetBackgroundObject; while it is non-null FindBackgroundObject returns it without
    /// searching.
    /// </summary>
    private GameObject theBGOfThisScene;
    /// <summary>
    /// Cached protagonist, filled by FindProtagonist and cleared by ResetProtagonist; public, so
    /// other scripts can set or read it directly.
    /// </summary>
    public GameObject theProtagonist;

    /// <summary>
    /// The background's BackgroundClassInteractive. FindBackgroundObject sets it as a side effect
    /// of its search, so most methods call FindBackgroundObject first and then test bci; after a
    /// failed search it may be left null.
    /// </summary>
    private BackgroundClassInteractive bci;
    private BackgroundEventsClass theBgEvents;

    /// <summary>
    /// Shared marker read by delayed Invoke callbacks: MoveNPCToPosition stores the walking
    /// object's name for ChangeToIdle, and Wash stores "fleece" or an empty string for
    /// WashSecondPart. A second caller before the callback runs overwrites the first value.
    /// </summary>
    private string aniToTurnOff;

    /// <summary>
    /// Instance whose Start ran last; StaticGetFlag reads flags through it so static code can query
    /// persist without a reference.
    /// </summary>
    private static FunctionCalls lastFunctionCalls;
    private AnimationLengthScript theAniLength;
    private GameCenterController gcControl;

    /// <summary>
    /// Sentinel for "no position": lookups return it on failure and movement methods ignore it as a
    /// goal.
    /// </summary>
    private static readonly Vector3 Vector3zero = new Vector3(0f,0f,0f);
    /// <summary>
    /// Camera position saved by MoveCameraToHelmetAndBack and restored by HelmetAndBack; it holds
    /// the default zero vector until the first save.
    /// </summary>
    private Vector3 currentCamera;
    /// <summary>
    /// Pulls every collaborator from this GameObject, filling only references that are still null
    /// so values set earlier are kept, then records this instance for StaticGetFlag.
    /// </summary>
    void Start() {
        GameObject theDuck = gameObject;
        if (theDuck) {
            if (theGui == null) {
                theGui = theDuck.GetComponent<Gui>();
            }
            if (theFileLoader == null) {
                theFileLoader = theDuck.GetComponent<FileLoader>();
            }
            if (theAniLength == null) {
                theAniLength = theDuck.GetComponent<AnimationLengthScript>();
            }
            if (persist == null) {
                persist = theDuck.GetComponent<PersistentScript>();
            }
            if (theInventory == null) {
                theInventory = theDuck.GetComponent<Inventory>();
            }
            if (theBgEvents == null) {
                theBgEvents = theDuck.GetComponent<BackgroundEventsClass>();
            }
            if (AGS == null) {
                AGS = theDuck.GetComponent<AGSParser>();
            }
            if (soundFX == null) {
                soundFX = theDuck.GetComponent<EffectsPlayer>();
            }
            if (gcControl == null) {
                gcControl = theDuck.GetComponent<GameCenterController>();
            }
        }
        lastFunctionCalls = this;
    }

    /// <summary>
    /// Drops the cached protagonist so the next FindProtagonist searches the scene again, e.g.
    /// after the protagonist object is replaced.
    /// </summary>
    public void ResetProtagonist() {
        theProtagonist = null;
    }

    /// <summary>
    /// Empties the name cache; needed whenever cached objects may have been destroyed or renamed,
    /// since GameObjectFind never revalidates an entry.
    /// </summary>
    public void ClearObjectCache() {
        objectCache.Clear();
    }
    /// <summary>
    /// Finds an object by name, trying cache first and then four scene searches. GameObject.Find
    /// sees only active objects, so an inactive object returns null, and misses are not cached, so
    /// each miss repeats all four searches.
    /// </summary>
    public GameObject GameObjectFind(string objectName) {
        if (string.IsNullOrEmpty(objectName)) {
            return null;
        }
        // Only names containing a space are trimmed, so "Door " and "Door" share one cache key; a
        // name without spaces is used as given.
        if (objectName.IndexOf(' ') > -1) {
            objectName = objectName.Trim();
        }
        if(objectCache.ContainsKey(objectName)) {
            return objectCache[objectName];
        }
        // Search order for "Crate": "Crate", "Crate(Clone)", "CratePrefab", "CratePrefab(Clone)";
        // the first hit wins and is cached under "Crate".
        GameObject tryME = GameObject.Find(objectName);
        if (tryME == null) {
            tryME = GameObject.Find(objectName + "(Clone)");
            if (tryME == null) {
                tryME = GameObject.Find(objectName + "Prefab");
                if (tryME == null) {
                    tryME = GameObject.Find(objectName + "Prefab(Clone)");
                }
            }
        }
        if (tryME != null) {
            objectCache.Add(objectName, tryME);
        }
        return tryME;
    }
    /// <summary>
    /// Routes an animation change by name. Names holding a lowercase 'y' and "nelly" in any case go
    /// to the protagonist; names containing "voiceover" do nothing; any other name is looked up,
    /// falling back to an object named after the animation itself.
    /// </summary>
    public void ChangeAnimationOfObject(string theAnimation, string objectName,
                                        bool withDelay) {
        if (objectName.IndexOf('y') > -1 && 
            objectName.IndexOf("nelly", StringComparison.OrdinalIgnoreCase) >= 0) {
            ChangeAnimationOfProtagonist(theAnimation, withDelay);
        } 
        else if (objectName.IndexOf("voiceover",
                                    StringComparison.OrdinalIgnoreCase) < 0) {
            GameObject searchObject = GameObjectFind(objectName);
            if (searchObject == null) {
                // Fallback: when objectName is unknown, an object whose name equals the animation
                // string is animated instead, e.g. ("Bell", "x") animates "Bell" if "x" is not
                // found.
                searchObject = GameObjectFind(theAnimation);
            }
            if (searchObject == null) {
                Debug.Log(objectName + " not found");
                return;
            }
            ChangeAnimationOfObject(theAnimation, searchObject, withDelay);
        }
    }

    /// <summary>
    /// Applies a state, direction or combined animation string through the object's
    /// AnimationPicker. withDelay only sets WaitForMovementFinishedOfObject to true and never
    /// clears it; objects without AnimationPicker are ignored without a message.
    /// </summary>
    public void ChangeAnimationOfObject(string theAnimation,
                                        GameObject theObject,
                                        bool withDelay) {
        if (theObject == null) {
            Debug.Log(theObject + " not found");
            return;
        }
        AnimationPicker aniP = theObject.GetComponent<AnimationPicker>();
        if (aniP != null) {
            if (withDelay) {
                aniP.WaitForMovementFinishedOfObject = true;
            }
            aniP.ChangeAnimationStateOrDirectionOrBoth(theAnimation);
        }
    }

    /// <summary>
    /// Direction-only variant; same null check and withDelay rule, ending in
    /// ChangeAnimationDirection.
    /// </summary>
    public void ChangeAnimationOfObject(AnimationPicker.AnimDirection theDir,
                                        GameObject theObject,
                                        bool withDelay) {
        if (theObject == null) {
            Debug.Log(theObject + " not found");
            return;
        }
        AnimationPicker aniP = theObject.GetComponent<AnimationPicker>();
        if (aniP != null) {
            if (withDelay) {
                aniP.WaitForMovementFinishedOfObject = true;
            }
            aniP.ChangeAnimationDirection(theDir);
        }
    }

    /// <summary>
    /// State-only variant; same null check and withDelay rule, ending in ChangeAnimationState.
    /// </summary>
    public void ChangeAnimationOfObject(AnimationPicker.AnimState theState,
                                        GameObject theObject,
                                        bool withDelay) {
        if (theObject == null) {
            Debug.Log(theObject + " not found");
            return;
        }
        AnimationPicker aniP = theObject.GetComponent<AnimationPicker>();
        if (aniP != null) {
            if (withDelay) {
                aniP.WaitForMovementFinishedOfObject = true;
            }
            aniP.ChangeAnimationState(theState);
        }
    }

    /// <summary>
    /// Returns the protagonist, searching by NellyTag and then through GameObjectFind by
    /// ProtagonistName, and caching the result until ResetProtagonist. The rename below makes later
    /// name lookups by ProtagonistName hit the same object.
    /// </summary>
    public GameObject FindProtagonist() {
        if (theProtagonist == null) {
            theProtagonist = GameObject.FindGameObjectWithTag(NellyTag);
            if (theProtagonist == null) {
                theProtagonist = GameObjectFind(ProtagonistName);
            }
        }
        if (theProtagonist != null) {
            string name = theProtagonist.name;
            // Strips Unity's clone suffix so later name lookups match. The cut ends at '(' and any
            // separating space is trimmed, so "Nelly (Clone)" and "Nelly(Clone)" become "Nelly".
            if (name.IndexOf('(') > -1 && name.IndexOf("(Clone)", StringComparison.OrdinalIgnoreCase) >= 0) {
                theProtagonist.name = name.Substring
                (0, name.IndexOf('(')).TrimEnd();
            }
            return theProtagonist;
        }
        return null;
    }
    //going to be saved in vector3.zero if there is no item

    public Vector3 GetObjectsCenter (GameObject te) {
        Vector3 position = Vector3zero;
        if(te) {
            Renderer r = te.GetComponent<Renderer>();
            if(r != null && r.enabled == true) {
                position = r.bounds.center;
            } else {
                SpriteRenderer rend = te.GetComponent <SpriteRenderer>();
                if(rend != null && rend.enabled == true) {
                     position = rend.bounds.center;
                } else {
                    Collider col = te.GetComponent <Collider >();
                    if(col != null && col.enabled == true) {
                        position = col.bounds.center;
                    } else {
                        Collider2D col2D = te.GetComponent <Collider2D >();
                        if(col2D != null && col2D.enabled == true) {
                            position = col2D.bounds.center;
                        }

                    }
                }
            }
        }

        return position;
    }
    /// <summary>
    /// Protagonist wrapper for animation strings; does nothing when FindProtagonist finds no one.
    /// The two overloads below do the same for a state and for a direction.
    /// </summary>
    public void ChangeAnimationOfProtagonist(string theAnimation, bool withDelay) {
        GameObject nelly = FindProtagonist();
        if (nelly != null) {
            ChangeAnimationOfObject(theAnimation, nelly, withDelay);
        }
    }

    public void ChangeAnimationOfProtagonist(AnimationPicker.AnimState theState, bool withDelay) {
        GameObject nelly = FindProtagonist();
        if (nelly != null) {
            ChangeAnimationOfObject(theState, nelly, withDelay);
        }
    }

    public void ChangeAnimationOfProtagonist(AnimationPicker.AnimDirection theDir, bool withDelay) {
        GameObject nelly = FindProtagonist();
        if (nelly != null) {
            ChangeAnimationOfObject(theDir, nelly, withDelay);
        }
    }
    /// <summary>
    /// A "name,chapter" argument is split on commas: the first part is the dialogue name and the
    /// second, if it parses as an int, the start chapter; int.TryParse leaves startChapter at 0 on
    /// bad input, and an empty first part starts nothing from the split.
    /// </summary>
    public void DoDialogue(string dialogueName) {
        if (dialogueName.IndexOf(',') >= 0) {
            string actualDialogue = null;
            int startChapter = 0;
            string[] moreStrings = dialogueName.Split(',');
            if (moreStrings.Length >= 1) {
                actualDialogue = moreStrings[0];
            }
            if (moreStrings.Length >= 2) {
                string chapterString = moreStrings[1];
                if (int.TryParse(chapterString, out startChapter)) {
                }
            }
            if (!string.IsNullOrEmpty(actualDialogue)) {
                DoDialogue(actualDialogue, startChapter, false);
            }
        }
        DoDialogue(dialogueName, 0, false);
    }
    /// <summary>
    /// Looks up the dialogue plan; an unknown name leaves ActiveDialogue unchanged and shows
    /// nothing. ActiveDialogue is set before the Gui starts the display, so anything the display
    /// triggers already sees the new name.
    /// </summary>
    public void DoDialogue(string dialogueName, int context,
                           bool waitForEndOfMovement) {
        DialoguePlan theDialogue = theFileLoader.GetDialogue(dialogueName);
        if (theDialogue != null) {
            persist.ActiveDialogue = dialogueName;
            theGui.DisplayTheDialogue(theDialogue, context, waitForEndOfMovement);
        }
    }

    /// <summary>
    /// Splits a batch of lines into text and commands: lines containing "execute." are run through
    /// AGS.ParseCommand at once, lines containing "compare." are dropped, and the rest are shown
    /// together in one Gui call in their original order.
    /// </summary>
    public void DisplayStrings(List<KeyValuePair<int,string>> toBeDisplayed) {
        if (toBeDisplayed != null && toBeDisplayed.Count > 0) {
            List<KeyValuePair<int,string>> cleanStrings = new List<KeyValuePair<int,string>>();
            foreach (KeyValuePair<int,string> kvp in toBeDisplayed) {
                bool isExecute = false;
                bool isCompare = false;
                // Both markers are matched anywhere in the text; a line holding both counts as an
                // execute line and is run, not dropped.
                if (kvp.Value.Contains("execute.")) {
                    isExecute = true;
                }
                if (kvp.Value.Contains("compare.")) {
                    isCompare = true;
                }
                if (!isExecute && !isCompare) {
                    if (theGui != null) {
                        cleanStrings.Add(kvp);
                    }
                } else if (isExecute) {
                    AGS.ParseCommand(kvp.Value);
                }
            }
            theGui.DisplayStrings(cleanStrings);
        }
    }

    /// <summary>
    /// Single-line form of DisplayStrings with the same routing; a plain line is dropped silently
    /// when theGui is null.
    /// </summary>
    public void DisplayString(KeyValuePair<int,string> toDisplay) {
        bool isExecute = false;
        bool isCompare = false;
        if (toDisplay.Value.Contains("execute.")) {
            isExecute = true;
        }
        if (toDisplay.Value.Contains("compare.")) {
            isCompare = true;
        }
        if (!isExecute && !isCompare) {
            if (theGui != null) {
                theGui.DisplayString(toDisplay);
            }
        } else if (isExecute) {
            AGS.ParseCommand(toDisplay.Value);
        }
    }

    /// <summary>
    /// Shows line number no from the loaded text file, commands included, via GetStringFromFile and
    /// DisplayString.
    /// </summary>
    public void DisplayStringWithNumber(int no) {
       DisplayString(GetStringFromFile(no));
    }

    /// <summary>
    /// Fetches line no from FileLoader and expands "&lt;zz&gt;" markers: "Hello&lt;zz&gt;there"
    /// becomes "Hello there", or "Hellothere" when optimizeForOneLine is set. Without a FileLoader
    /// the result is key 0 with an empty string.
    /// </summary>
    public KeyValuePair <int,string> GetStringFromFile(int no, bool optimizeForOneLine = false) {
        if(theFileLoader==null) {
            GameObject theDuck = this.gameObject;
            theFileLoader = theDuck.GetComponent<FileLoader>();
        }
            
        if(theFileLoader!=null) {
            string toInterrupt = theFileLoader.GetLineNo(no);
            // The cheap character checks run first so most lines skip the case-insensitive search;
            // the Replace calls match only the lowercase marker.
            if(toInterrupt.IndexOf('<') > -1 && toInterrupt.IndexOf('z') > -1 &&
               toInterrupt.IndexOf("<zz>", StringComparison.OrdinalIgnoreCase) >= 0) {
                if(optimizeForOneLine) {
                    toInterrupt = toInterrupt.Replace("<zz>", string.Empty);
                } else {
                    toInterrupt = toInterrupt.Replace("<zz>", " ");
                }
            }
            KeyValuePair<int,string> strToD = 
                new KeyValuePair<int,string>(no,toInterrupt);
            return strToD;
        }
        return new KeyValuePair<int,string>(0,string.Empty);
    }

    /// <summary>
    /// Returns the code column that FileLoader holds for this line index.
    /// </summary>
    public string GetIDForIndexInSheet(int index) {
        return theFileLoader.GetCodeForLineNo(index);
    }

    /// <summary>
    /// Builds a fallback audio id from the first four characters of the line's code plus the index
    /// padded to four digits: code "dAbc..." and index 37 (if IntToString gives "37") yield
    /// "dAbc0037". Indices of four or more digits get no padding because neededZeros is then zero
    /// or negative and the loop is skipped.
    /// </summary>
    public string GetAlternateIDForAudioFile(int index) {
        string dialoguename = theFileLoader.GetCodeForLineNo(index);
        string indexAsString = PersistentScript.IntToString(index);
        string retVal = dialoguename.Substring(0,4);
        int startLength = indexAsString.Length;
        int neededZeros = 4 - startLength;
        for(int i = 0; i < neededZeros; i++) {
            retVal += "0";
        }
        retVal += indexAsString;
        return retVal;
    }

    /// <summary>
    /// Returns the speaker FileLoader records for this line index.
    /// </summary>
    public string GetSpeakerForIndexInSheet(int index) {
       return theFileLoader.GetSpeakerForLineNo(index);
    }

    /// <summary>
    /// Settings strings, integer settings and flags all live in persist; these wrappers only
    /// forward to it.
    /// </summary>
    public void SetSettingsString(string settingsstring, string value) {
        persist.SetSettingsString(settingsstring, value);
    }

    public string GetSettingsString(string settingsstring) {
        return persist.GetSettingsString(settingsstring);
    }

    public int GetValueForSetting(string settingsstring) {
        return persist.GetSetting(settingsstring);
    }
    public void SetValueForSetting(string settingsstring, int value) {
        persist.SetSetting(settingsstring,value);
    }
    /// <summary>
    /// Hands the note key to the static TutorialManager; unlike AdviceIn it does not trim or
    /// length-check the text.
    /// </summary>
    public void DisplayTutorialNote(string theNote) {
        TutorialManager.ShowTutorial (theNote);
    }

    //stuff for ags stuff
    public void NellyAGSLookingDirection(int x,int y,float z) {
        Vector2 theCoordinates = 
            AGSCoordinateToUnity(x,y);
        if (theCoordinates != Vector2.zero) {
            NellyLookingDirection(new Vector3(theCoordinates.x, theCoordinates.y, z));
        }
    }
    /// <summary>
    /// Chooses the point to face: a SpriteRenderer's bounds centre if present, else the object's
    /// transform position (the enabled-collider branch reads the same transform). Unknown names
    /// only log.
    /// </summary>
    public void NellyLookingDirectionTowardsObject(string whatToTurnTo) {
        GameObject whatToTurnTowards = GameObjectFind(whatToTurnTo);
        if (whatToTurnTowards != null) {
            Vector3 whereShouldLook;
            SpriteRenderer sr = whatToTurnTowards.GetComponent<SpriteRenderer>();
            if (sr == null) {
                Collider blub = whatToTurnTowards.GetComponent<Collider>();
                if(blub != null && blub.enabled) {
                    whereShouldLook = blub.transform.position;
                } else {
                    whereShouldLook = whatToTurnTowards.transform.position;
                }
            } else {
                whereShouldLook = sr.bounds.center;
            }

            NellyLookingDirection(whereShouldLook);
        } else {
            Debug.Log("Can't turn towards "+whatToTurnTo+" - didn't find object of that name");
        }
        
    }

    /// <summary>
    /// Vector3zero means "no target" and is ignored; otherwise the turn is queued, not applied at
    /// once, so it happens after the current walk.
    /// </summary>
    public void NellyLookingDirection(Vector3 coordinates) {
        if (coordinates == Vector3zero) {
            return;
        }
        GameObject nelly = FindProtagonist();
        if (nelly != null) {
            QueueChangeLookingDirectionOfCharacterToVector(coordinates,nelly);
        }
    }

    /// <summary>
    /// Here the parameter and the local "nelly" both hold the target object, not the protagonist.
    /// The look point is the target's position lowered by its ObjectAboveGround: y 2.0 with offset
    /// 0.5 gives 1.5; offsets within ±0.01 are ignored.
    /// </summary>
    public void NellyLookingDirectionGamePadTowardsObject (GameObject to) {
        GameObject nelly = to;
        if(nelly != null) {
            float offsetForGroundAdvantage = 0f;
            ObjectInteractive oioa = to.GetComponent<ObjectInteractive>();
            if(oioa) {
                offsetForGroundAdvantage = oioa.ObjectAboveGround;
            }
            Vector3 coordinates = nelly.transform.position;
            if(offsetForGroundAdvantage > 0.01) {
                coordinates -= new Vector3(0f,offsetForGroundAdvantage,0f);
            } else if(offsetForGroundAdvantage < -0.01) {
                coordinates -= new Vector3(0f,offsetForGroundAdvantage,0f);
            }
            NellyLookingDirection(coordinates);
        }
    }

	/// <summary>
	/// Shorthand with no predominant direction (so no flipping at the end) and with the
	/// protagonist's start raised by its height.
	/// </summary>
	public AnimationPicker.AnimDirection LookingDirectionOfObjectWithVectorForVector(Vector3 coordinates, Vector3 startPos, GameObject theObject) {
		return LookingDirectionOfObjectWithVectorForVector(coordinates,startPos,theObject, AnimationPicker.AnimDirection.None,false);
	}
	/// <summary>
	/// Classifies the vector from startPos to coordinates into one of eight directions, or None
	/// when the object has no AnimationPicker or the two points nearly coincide. Sectors are
	/// bounded by the background's movement angle: below it the direction is vertical, above its
	/// complement horizontal, between them diagonal. thePredominantDir then optionally mirrors the
	/// vertical part of the result.
	/// </summary>
	public AnimationPicker.AnimDirection LookingDirectionOfObjectWithVectorForVector(Vector3 coordinates, Vector3 startPos, GameObject theObject, AnimationPicker.AnimDirection thePredominantDir, bool positionOfFeet) {
        AnimationPicker.AnimDirection directionReturn = AnimationPicker.AnimDirection.None;
		Vector3 startPosWithOffset = startPos;
		// For objects whose name contains "nelly", unless positionOfFeet is set, the start is
		// lifted by one protagonist height, so angles are measured from above the feet;
		// GetNellyMover must find a MoveObject here.
		if(theObject.name.IndexOf("nelly", StringComparison.OrdinalIgnoreCase) >= 0  && !positionOfFeet) {
			MoveObject nellyMO = GetNellyMover();
			Vector3 nellySize = nellyMO.GetSize();
			startPosWithOffset += new Vector3(0f, nellySize.y * 1, 0f);
		}
        AnimationPicker aP = theObject.GetComponent<AnimationPicker>();
        if (aP != null) {
            // diffInX > 0 means the target is to the right; diffInY > 0 means the target is below,
            // since world y grows upward and the subtraction is start minus target.
            float diffInX = coordinates.x - startPosWithOffset.x;
            float diffInY = (startPosWithOffset.y - coordinates.y);
            // Default sector angle of 13.5 degrees, replaced by bci.degreesOfMovement when that
            // value's magnitude exceeds 1, so 0 or tiny values keep the default.
            float degreeBackground = 13.5f;
            if (bci == null) {
                GameObject theBackground = FindBackgroundObject();
                if (theBackground) {
                    bci = theBackground.GetComponent<BackgroundClassInteractive>();
                }
            }
            if (bci) {
                float maybeNewDegree = bci.degreesOfMovement;
                if (Math.Abs(maybeNewDegree) > 1 ) {
                    degreeBackground = maybeNewDegree;
                }
            }
            // Multiplying by pi/180 turns degrees into radians for Math.Tan; for 13.5 degrees the
            // thresholds become tan ≈ 0.240 and 1/tan ≈ 4.16.
            degreeBackground *= 0.017453292f;
            float degreeBackgroundValue = (float)Math.Tan(degreeBackground);
            // A wide horizontal offset wins outright: dx = 5, dy = 1 has |dx| > 4 and ratio 5 ≥
            // 2.5, so the result is Right without the sector test; diffInY != 0 guards the
            // division.
            bool bigInX = (Math.Abs(diffInX) > 4f && 
											diffInY != 0 &&
                           Math.Abs(diffInX/diffInY) >= 2.5f);
            if (bigInX) {
                if (diffInX > 4f) {
                    directionReturn = AnimationPicker.AnimDirection.Right;
                } else if (diffInX < 4f) {
                    directionReturn = AnimationPicker.AnimDirection.Left;
                    
                }
            }
            else if (Math.Abs(diffInX) < 0.005f || Math.Abs(diffInY) < 0.005f) {
                if (diffInX > 0.01f) {
                    directionReturn = AnimationPicker.AnimDirection.Right;
                } else if (diffInX < -0.01f) {
                    directionReturn = AnimationPicker.AnimDirection.Left;
                } else if (diffInY < -0.01f) {
                    directionReturn = AnimationPicker.AnimDirection.Upward;
                } else if (diffInY > 0.01f) {
                    directionReturn = AnimationPicker.AnimDirection.Downward;
                }
            } else {
                // Sector test on dx/dy, per quadrant. Example with the default angle: dx = 2, dy =
                // 1 gives quot 2, which lies between 0.240 and 4.16, so RightDownward; dx = 0.1,
                // dy = 3 gives 0.033 < 0.240, so Downward.
                float quot = diffInX/diffInY;
                if (diffInX > 0) {
                    if (diffInY > 0) {
                        if (quot < degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Downward;
                        } else if (quot > 1 / degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Right;
                        } else {
                            directionReturn = AnimationPicker.AnimDirection.RightDownward;
                        }
                    } else {
                        if (quot > -degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Upward;
                        } else if (quot < -1 / degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Right;
                        } else {
                            directionReturn = AnimationPicker.AnimDirection.RightUpward;
                        }
                    }
                } else {
                    if (diffInY > 0) {
                        if (quot > -degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Downward;
                        } else if (quot < -1 / degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Left;
                        } else {
                            directionReturn = AnimationPicker.AnimDirection.LeftDownward;
                        }
                    } else {
                        if (quot < degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Upward;
                        } else if (quot > 1 / degreeBackgroundValue) {
                            directionReturn = AnimationPicker.AnimDirection.Left;
                        } else {
                            directionReturn = AnimationPicker.AnimDirection.LeftUpward;
                        }
                    }
                }
            }
        }
		// A predominant RightUpward or LeftDownward swaps the vertical half of diagonal results,
		// e.g. LeftUpward becomes LeftDownward; pure horizontal, vertical and None results pass
		// through.
		if(thePredominantDir == AnimationPicker.AnimDirection.RightUpward ||
		   thePredominantDir == AnimationPicker.AnimDirection.LeftDownward) {
			if(directionReturn == AnimationPicker.AnimDirection.LeftUpward) {
				directionReturn = AnimationPicker.AnimDirection.LeftDownward;
			} else if(directionReturn == AnimationPicker.AnimDirection.LeftDownward) {
				directionReturn = AnimationPicker.AnimDirection.LeftUpward;
			} else if(directionReturn == AnimationPicker.AnimDirection.RightUpward) {
				directionReturn = AnimationPicker.AnimDirection.RightDownward;
			} else if(directionReturn == AnimationPicker.AnimDirection.RightDownward) {
				directionReturn = AnimationPicker.AnimDirection.RightUpward;
			}
		} else if(thePredominantDir == AnimationPicker.AnimDirection.Upward ||
		   thePredominantDir == AnimationPicker.AnimDirection.Downward) {
			if(directionReturn == AnimationPicker.AnimDirection.Upward) {
				directionReturn = AnimationPicker.AnimDirection.Downward;
			} else if(directionReturn == AnimationPicker.AnimDirection.Downward) {
				directionReturn = AnimationPicker.AnimDirection.Upward;
			} 
		}
        return directionReturn;
    }

	/// <summary>
	/// Measures from the object's own transform position through the two-argument overload; a null
	/// object gives None.
	/// </summary>
	public AnimationPicker.AnimDirection LookingDirectionOfObjectForVector(Vector3 coordinates, GameObject theObject ) {
        AnimationPicker.AnimDirection directionReturn = AnimationPicker.AnimDirection.None;
        if (theObject != null) {
            Vector3 routeStart = theObject.transform.position;
			directionReturn = LookingDirectionOfObjectWithVectorForVector(coordinates, 
			                                                      routeStart, theObject);
        }
        return directionReturn;
    }

    /// <summary>
    /// Turns the object at once; None (no picker or no meaningful offset) leaves its current
    /// direction.
    /// </summary>
    public void ChangeLookingDirectionOfCharacterToVector(Vector3 coordinates, GameObject theObject) {
        if (theObject != null) {
            AnimationPicker.AnimDirection headedTo = LookingDirectionOfObjectForVector(coordinates, theObject);
            if (headedTo != AnimationPicker.AnimDirection.None) {
                AnimationPicker aP = theObject.GetComponent<AnimationPicker>();
                if (aP != null) {
                    aP.ChangeAnimationDirection(headedTo);
                }
            }
        }
    }

    /// <summary>
    /// Queued form: the step stores the target point and the object, and holds the queue for 0.5
    /// seconds after it starts.
    /// </summary>
    public void QueueChangeLookingDirectionOfCharacterToVector(Vector3 coordinates, GameObject theObject) {
        if (theObject != null) {
            AnimationStep changeDir = new AnimationStep();
            changeDir.SetLookingDirectionTowardsVector(coordinates);
            changeDir.SetAnimationGameObject(theObject);
            changeDir.SetTimeAfterStart(0.5f);
            theBgEvents.AddToAfterMovementAnimationQueue(changeDir);
        }
    }

    /// <summary>
    /// Reports StartWalk only when the object has an AnimationPicker and the goal is not
    /// Vector3zero; otherwise Nothing. The goal's value plays no other part.
    /// </summary>
    public AnimationPicker.AnimState MovementStateForObjectAndGoal(GameObject theObject,Vector3 coordinates) {
        AnimationPicker.AnimState movement = AnimationPicker.AnimState.Nothing;
        if (theObject != null && coordinates != Vector3zero) {
            AnimationPicker aP = theObject.GetComponent<AnimationPicker>();
            if (aP != null) {
                return AnimationPicker.AnimState.StartWalk;
            }
        }
        return movement;
    }
    /// <summary>
    /// Faces the protagonist by name or by axis shorthand. Axis form: "x+" Right, "x-" Left, "y+"
    /// Downward, "y-" Upward, combined with x first, so "x+y-" becomes "RightUpward" and "y+" alone
    /// "Downward". Other strings, such as "LeftUpward", are used unchanged as animation names.
    /// </summary>
    public void NellyLookingDirection(string whereToFace,bool immediately)  {
        if (!string.IsNullOrEmpty(whereToFace)) {
            GameObject nelly = FindProtagonist();
            if (nelly != null) {
                if ((whereToFace.Contains("x")
                   && (whereToFace.Contains("+") || whereToFace.Contains("-")))
                   || (whereToFace.Contains("y")
                   && (whereToFace.Contains("+") || whereToFace.Contains("-")))) {
                    bool y_p = whereToFace.Contains("y+");
                    bool y_m = whereToFace.Contains("y-");
                    bool x_p = whereToFace.Contains("x+");
                    bool x_m = whereToFace.Contains("x-");
                    string toDo = string.Empty;
                    if (x_p) {
                        toDo = "Right";
                    } else if (x_m) {
                        toDo = "Left";
                    }
                    if (y_p) {
                        toDo += "Downward";
                    } else if (y_m) {
                        toDo += "Upward";
                    }
                    if (!toDo.Equals(string.Empty)) {
                        whereToFace = toDo;
                    }
                }
                // Default is queued with a 0.5 second hold so it follows pending movement;
                // immediately applies it now through ChangeAnimationOfProtagonist.
                if (!immediately) {
                    AnimationStep toChange = new AnimationStep(nelly);
                    toChange.SetAnimationAsString(whereToFace);
                    toChange.SetTimeAfterStart(0.5f);
                    theBgEvents.AddToAfterMovementAnimationQueue(toChange);
                } else {
                    ChangeAnimationOfProtagonist(whereToFace, false);
                }
            }
        }
    }

    public void NellyLookingDirection(string whereToFace)  {
        NellyLookingDirection(whereToFace,false);
    }
    /// <summary>
    /// Shows a tutorial note through the Gui; after trimming, notes of two characters or fewer,
    /// such as "ok", are ignored.
    /// </summary>
    public void AdviceIn(string whatAdvice) {
        //trim
        whatAdvice = whatAdvice.Trim();
        if (whatAdvice.Length > 2) {
            theGui.DisplayTutorialNote(whatAdvice);
        }
    }
    
    //movement
    public Vector3 PositionOfObject(string obName) {
        GameObject target = GameObjectFind(obName);
        if ( target != null) {
            Vector3 goal = target.transform.position;
            return goal;
        }
        return Vector3zero;
    }

    /// <summary>
    /// Walks the protagonist to the object's pivot with the default options; unknown objects only
    /// log.
    /// </summary>
    public void MoveNellyToPositionOfObject(string theObjectsName) {
        Vector3 targetPosition = PositionOfObject(theObjectsName);
        if (targetPosition != Vector3zero) {
            MoveNellyToPosition(targetPosition);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }

    /// <summary>
    /// Asks the background for the nearest point on its polygon walkways; Vector3zero when no
    /// background class is found.
    /// </summary>
    public Vector3 GetClosestPointOnPWW(Vector3 currentPoint) {
        Vector3 closestPoint = Vector3zero;
        if (bci == null) {
            GameObject theBackground = FindBackgroundObject();
            if (theBackground) {
                bci = theBackground.GetComponent<BackgroundClassInteractive>();
            }
        }
        if (bci) {
            closestPoint = bci.GetClosestPointOnPWW(currentPoint);
        }
        return closestPoint;
    }

    /// <summary>
    /// Places the protagonist at pos and size at once, then resets the background's walkway,
    /// position cache and size to match. The background resets run even when no protagonist was
    /// found.
    /// </summary>
    public void BeamNellyToPositionWithSize(Vector3 pos,float size) {
        MoveObject nelly = GetNellyMover();
        if (nelly != null) {
            // z values strictly between 20 and 22 are pinned to 21.99: z = 21 becomes 21.99, while
            // z = 22 stays.
            if (pos.z > 20 && pos.z < 22) {
                pos.z = 21.99f;
            }
            //if the position is within a certain distance of a path with
            //walkarea==1, snap to that path!
            Vector3 goal = GetClosestPointOnPWW(pos);
            // Snaps onto the nearest walkway point when it lies within 1.5 units; a Vector3zero
            // result means no walkway and pos is kept.
            if (goal != Vector3zero && Vector3.Distance(pos, goal) < 1.5f) {
                pos = goal;
            }

            nelly.SetTargetPosition(pos, true);
            nelly.SetTargetSize(new Vector3(size * 1, size * 1, nelly.GetSize().z), true);
            nelly.Unsuspend();
        }
        // pos here is the possibly snapped value, so the background's cache matches where the
        // protagonist was placed.
        if (bci == null) {
            GameObject theBackground = FindBackgroundObject();
            if (theBackground) {
                bci = theBackground.GetComponent<BackgroundClassInteractive>();
            }
        }
        if (bci) {
            bci.ResetNellysWalkway();
            bci.ResetPositionCache(pos);
            bci.ResetNellySize(size);
        }
    }

    /// <summary>
    /// Runs BeamNellyToPositionWithSize, then resets bci's walkway and position cache once more
    /// using pos as passed in.
    /// </summary>
    public void BeamAndResetNellyToPositionWithSize(Vector3 pos,float size) {
        BeamNellyToPositionWithSize(pos, size);
        if (bci == null) {
            GameObject theBackground = FindBackgroundObject();
            if (theBackground) {
                bci = theBackground.GetComponent<BackgroundClassInteractive>();
            }
        }
        if (bci) {
            bci.ResetNellysWalkway();
            bci.ResetPositionCache(pos);
        }
    }


    /// <summary>
    /// Moves a named object at once: through its MoveObject when present, else by writing the
    /// transform. Size is applied to x and y while the current z scale is kept.
    /// </summary>
    public void BeamObjectToPositionWithSize(string objectName, Vector3 pos,float size) {
        GameObject objectToBeamTo = GameObjectFind(objectName);
        if (objectToBeamTo != null) {
            MoveObject beamer = objectToBeamTo.GetComponent<MoveObject>();
            if (beamer != null) {
                beamer.SetTargetPosition(pos, true);
                beamer.SetTargetSize(new Vector3(size * 1, size * 1, objectToBeamTo.transform.localScale.z), true);
                beamer.Unsuspend();
            } else {
                objectToBeamTo.transform.position = pos;
                objectToBeamTo.transform.localScale = 
                    new Vector3(size * 1, size * 1, objectToBeamTo.transform.localScale.z);
            }
        }

    }
    /// <summary>
    /// All MoveNellyToPosition overloads end in the six-argument version; a start of Vector3zero
    /// means "from the current position".
    /// </summary>
    public void MoveNellyToPosition(Vector3 pos, bool clearPath) {
        MoveNellyToPosition(pos, clearPath, false, false, 0.0f);
    }

    public void MoveNellyToPositionFromStart(Vector3 pos, Vector3 start) {
        MoveNellyToPosition(pos, false, false, false, 0, start);
    }
    public void MoveNellyToPosition(Vector3 pos, bool clearPath,
                                    bool exactPos, bool exactSize, float finalSize) {
        MoveNellyToPosition(pos, clearPath, exactPos, exactSize, finalSize, Vector3zero);
    }
    /// <summary>
    /// Walks the protagonist through the background's path system. A zero goal does nothing, and
    /// nothing happens when bci is still null after the background lookup.
    /// </summary>
    public void MoveNellyToPosition(Vector3 pos, bool clearPath,
                                    bool exactPos, bool exactSize, float finalSize, Vector3 start) {
        if (pos != Vector3zero) {
            // Called for its side effect of setting bci; when theBGOfThisScene is already set, bci
            // keeps its earlier value.
            if (theBGOfThisScene == null) {
                theBGOfThisScene = FindBackgroundObject();
            }
            if (bci != null) {
                if (clearPath) {
                    bci.ClearPathToTakeAndAnimations();
                }
                // Branch table: no exact flags and no start goes to the plain walk; a start uses
                // the start overload; exactPos alone uses the exact overload; every other mix
                // (exactSize, or exactPos with a start) goes to the size overload, where the start
                // is not used.
                if (!exactPos && !exactSize && start == Vector3zero) {
                    bci.MoveNellyToSpecificPosition(pos);
                } else if (!exactPos && !exactSize && start != Vector3zero) {
                    bci.MoveNellyToSpecificPosition(pos, start);
                } else if (exactPos && !exactSize && start == Vector3zero) {
                    bci.MoveNellyToSpecificPosition(pos, true);
                } else {
                    bci.MoveNellyToSpecificPosition(pos, finalSize, true);
                }
            }
        }
    }
    /// <summary>
    /// Clears the background's planned path and queued animations, if bci is already known.
    /// </summary>
    public void ClearPathAndAnimations() {
        if (bci != null) {
            bci.ClearPathToTakeAndAnimations();
        }
    }
    /// <summary>
    /// NPC overloads chain down to the five-argument version; Vector3zero for start and 0 for size
    /// mean "not given", and the NonBlocking variants only add a queue.
    /// </summary>
    public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter) {
        MoveNPCFromPositionToGoal(pos, theCharacter,Vector3zero);
    }
    public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter, float size) {
        MoveNPCFromPositionToGoal(pos, theCharacter, size, Vector3zero, null);

    }
    public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter, Vector3 start) {
        MoveNPCFromPositionToGoal(pos, theCharacter, 0, start, null);
    }
    public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, GeneralGameQueue theQueue) {
        MoveNPCFromPositionToGoalNonBlocking(pos, theCharacter, Vector3zero, theQueue);
    }
    public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, float size, GeneralGameQueue theQueue) {
        MoveNPCFromPositionToGoal(pos, theCharacter, size, Vector3zero, theQueue);
    }
    public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, 
                                                     Vector3 start, GeneralGameQueue theQueue) {
        MoveNPCFromPositionToGoal(pos, theCharacter, 0, start, theQueue);
    }
    /// <summary>
    /// Walks an NPC through the background's path system using only pos.x and pos.y. A zero goal or
    /// a null bci does nothing.
    /// </summary>
    public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter, 
                                          float size, Vector3 start, GeneralGameQueue theQueue = null) {
        if (pos != Vector3zero) {
            if (theBGOfThisScene == null) {
                theBGOfThisScene = FindBackgroundObject();
            }
            if (bci != null) {
                // Sizes within ±0.01 count as "keep size" and select the call without a size; a
                // non-zero start selects the calls whose start flag is true.
                if (Math.Abs(size) < 0.01f) {
                    if (start == Vector3zero) {
                        bci.MoveFromPositionToGoal(pos.x, pos.y, true, true, 
                                                   false, false, 0, true, theCharacter, false, start, theQueue, false);
                    } else {
                        bci.MoveFromPositionToGoal(pos.x, pos.y, true, true, 
                                                   false, false, 0, true, theCharacter, true, start, theQueue, false);
                    }
                } else {
                    if (start == Vector3zero) {
                        bci.MoveFromPositionToGoal(pos.x, pos.y, true, true, 
                                                   false, true, size, true, theCharacter, false, start, theQueue, false);
                    } else {
                        bci.MoveFromPositionToGoal(pos.x, pos.y, true, true, 
                                                   false, true, size, true, theCharacter, true, start, theQueue, false);
                    }
                }
            }
        }
    }
    public void MoveNellyToPosition(Vector3 pos) {
        MoveNellyToPosition(pos, false);
    }
    /// <summary>
    /// Goes through the size branch of the six-argument overload, since both exact flags are true.
    /// </summary>
    public void MoveNellyToExactPositionAndSize(Vector3 pos,float size) {
        MoveNellyToPosition(pos, false, true, true, size);
    }
    /// <summary>
    /// Clears the current path first and takes the exact-position branch: exactPos true, exactSize
    /// false, no start.
    /// </summary>
    public void MoveNellyToExactPosition(Vector3 pos) {
        MoveNellyToPosition(pos, true,true,false,0);
    }
    
    //movement for ags
    public void MoveNellyToAGSPosition(int x, int y, float z, bool clearPath) {
        Vector2 theCoordinates = 
            AGSCoordinateToUnity(x,y);
        if (theCoordinates != Vector2.zero) {
            MoveNellyToPosition(new Vector3(theCoordinates.x, theCoordinates.y - 
                                            0.2f * GetNellyMover().GetSize().y, z), clearPath);
        }
    }

    /// <summary>
    /// Same as above but aims 1.2 heights lower (y 1.0, size.y 2 gives -1.4) and never clears the
    /// current path.
    /// </summary>
    public void MoveNellyToAGSPosition(int x, int y, float z) {
        Vector2 theCoordinates = 
            AGSCoordinateToUnity(x,y);
        if (theCoordinates != Vector2.zero) {
            MoveNellyToPosition(new Vector3(theCoordinates.x, theCoordinates.y - 
                                            1.2f * GetNellyMover().GetSize().y, z), false);
        }
    }
    /// <summary>
    /// Places an object at an AGS coordinate at once, via MoveObject when present or by setting the
    /// transform; the conversion result is used without a zero check.
    /// </summary>
    public void PutObjectToAGSPosition(int x,int y,float z,GameObject to) {
        if (to != null) {
            Vector2 theCoordinates = 
                AGSCoordinateToUnity(x,y);
            MoveObject moveTo = to.GetComponent <MoveObject >();
            if (moveTo != null) {
                moveTo.SetTargetPosition(new Vector3(theCoordinates.x, theCoordinates.y , z), true);
            } else {
                to.transform.position = new Vector3(theCoordinates.x, theCoordinates.y , z);
            }
        }
    }
    
    //movement for objects
    public void MoveObjectToPosition(string on, Vector3 pos,float time) {
        GameObject objectForMove = GameObjectFind(on);
        if (objectForMove !=  null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            if (moveThis != null) {
                moveThis.SetTargetPosition(pos, time);
                moveThis.Unsuspend();
            }
        }
    }
    public void MoveObjectToPosition(string on, Vector3 pos) {
        GameObject objectForMove = GameObjectFind(on);
        if (objectForMove !=  null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            if (moveThis != null) {
                moveThis.SetTargetPosition(pos, true);
                moveThis.Unsuspend();
            }
        }
    }
    /// <summary>
    /// A time within ±0.01 applies size and position at once; otherwise both are tweened over time.
    /// The size sets x and y, keeping the current z scale.
    /// </summary>
    public void MoveObjectToPosition(string on, Vector3 pos,
                                     float time, float size) {
        GameObject objectForMove = GameObjectFind(on);
        if (objectForMove !=  null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            if (moveThis != null) {
                if (Math.Abs(time) > 0.01f) {
                    moveThis.SetTargetSize(new Vector3(size * 1, size * 1, objectForMove.transform.localScale.z), time);
                    moveThis.SetTargetPosition(pos, time);
                }  else {
                    moveThis.SetTargetSize(new Vector3(size * 1, size * 1, objectForMove.transform.localScale.z), true);
                    moveThis.SetTargetPosition(pos, true);
                }
                moveThis.Unsuspend();
            }
        }
    }

    //movement via AnimationStep for objects via queue
    public void QueueBeamObjectToPosition(string theObjectsName, Vector3 goal) {
        GameObject objectForMove = GameObjectFind(theObjectsName);
        if (objectForMove != null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            AnimationStep moveMove = new AnimationStep(moveThis);
            moveMove.SetTargetPosition(goal, true);
            moveMove.SetTimeAfterStart(0.01f);
            theBgEvents.AddToAfterMovementAnimationQueue(moveMove);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }
    /// <summary>
    /// As QueueBeamObjectToPosition but also sets the size in the same step, keeping the z scale
    /// read at queue time.
    /// </summary>
    public void QueueBeamObjectToPositionWithSize(string theObjectsName, Vector3 goal, float size) {
        GameObject objectForMove = GameObjectFind(theObjectsName);
        if (objectForMove != null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            AnimationStep moveMove = new AnimationStep(moveThis);
            moveMove.SetTargetPosition(goal, true);
            moveMove.SetTimeAfterStart(0.01f);
            moveMove.SetTargetSize(new Vector3(size * 1, size * 1, objectForMove.transform.localScale.z), true);
            theBgEvents.AddToAfterMovementAnimationQueue(moveMove);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }
    /// <summary>
    /// Queues an instant placement of the protagonist, but resets bci's walkway, position cache and
    /// size right now, before the queued step runs; the snapping done by
    /// BeamNellyToPositionWithSize is not applied here.
    /// </summary>
    public void QueueBeamAndResetNellyToPositionWithSize(Vector3 pos, float size) {
        MoveObject nelly = GetNellyMover();
        AnimationStep moveNelly = new AnimationStep(nelly);
        moveNelly.SetTargetPosition(pos, true);
        moveNelly.SetTimeAfterStart(0.01f);
        moveNelly.SetTargetSize(new Vector3(size * 1, size * 1, nelly.GetSize().z), true);
        theBgEvents.AddToAfterMovementAnimationQueue(moveNelly);

        if (bci == null) {
            GameObject theBackground = FindBackgroundObject();
            if (theBackground) {
                bci = theBackground.GetComponent<BackgroundClassInteractive>();
            }
        }
        if (bci) {
            bci.ResetNellysWalkway();
            bci.PositionCache = pos;
            bci.ResetNellySize(size);
        }

    }

    /// <summary>
    /// Queues a timed move that holds the queue for only 0.01 seconds, so the following steps start
    /// while the object is still moving.
    /// </summary>
    public void QueueMoveObjectToPosition(string theObjectsName, Vector3 goal, float timer) {
        GameObject objectForMove = GameObjectFind(theObjectsName);
        if (objectForMove != null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            AnimationStep moveMove = new AnimationStep(moveThis);
            moveMove.SetTargetPosition(goal, timer);
            moveMove.SetTimeAfterStart(0.01f);
            theBgEvents.AddToAfterMovementAnimationQueue(moveMove);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }
    /// <summary>
    /// Differs from QueueMoveObjectToPosition only in holding the queue for the full timer, so the
    /// next step waits until the move's duration has passed.
    /// </summary>
    public void QueueMoveObjectToPositionBlocking(string theObjectsName, Vector3 goal, float timer) {
        GameObject objectForMove = GameObjectFind(theObjectsName);
        if (objectForMove != null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            AnimationStep moveMove = new AnimationStep(moveThis);
            moveMove.SetTargetPosition(goal, timer);
            moveMove.SetTimeAfterStart(timer);
            theBgEvents.AddToAfterMovementAnimationQueue(moveMove);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }
    /// <summary>
    /// Queues a timed move plus a timed resize over the same timer, holding the queue for only 0.01
    /// seconds.
    /// </summary>
    public void QueueMoveObjectToPosition(string theObjectsName, Vector3 goal, float timer, float size) {
        GameObject objectForMove = GameObjectFind(theObjectsName);
        if (objectForMove != null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            AnimationStep moveMove = new AnimationStep(moveThis);
            moveMove.SetTargetPosition(goal, timer);
            moveMove.SetTargetSize(new Vector3(size * 1, size * 1, objectForMove.transform.localScale.z), timer);
            moveMove.SetTimeAfterStart(0.01f);
            theBgEvents.AddToAfterMovementAnimationQueue(moveMove);
        } else {
            Debug.Log(theObjectsName + " not found");
        }
    }

    //effects of moving objects
    public void TweenTransparencies(string toTween) {
        StartCoroutine("TweenTransparency",toTween);
    }

    /// <summary>
    /// Parses "name, seconds, transparency%". Defaults are 1 second and 100% transparency;
    /// float.TryParse writes 0 on bad text, so a malformed length becomes 0 and a malformed
    /// percentage becomes 0% (fully opaque).
    /// </summary>
    private IEnumerator TweenTransparency(string toTween) {
        char[] delimiterChars3 = {','}; 
        string[] parameters = toTween.Split(delimiterChars3);
        if (parameters.Length > 0) {
            string whos = parameters[0].Trim();
            GameObject toTweener = GameObjectFind (whos);
            if (toTweener == null) {
                // Retries with the first character removed, e.g. "*Door" is looked up as "Door";
                // if that also fails the coroutine ends.
                whos = whos.Substring(1, whos.Length - 1);
                toTweener = GameObjectFind (whos);
                if (toTweener == null) {
                    yield break;
                }
            }
            float toTransparency = 100f;
            float length = 1f;
            if (parameters.Length > 1) {
                string howLong = parameters[1].Trim();
                float.TryParse(howLong, out length);
                if (parameters.Length > 2) {
                    string toTrans = parameters[2].Trim();
                    float.TryParse(toTrans, out toTransparency);
                }
            }
            MoveObject tweenMO = toTweener.GetComponent<MoveObject>();
            if (tweenMO != null) {
                // Turns transparency into alpha: "Door, 2, 30" gives |30 - 100| / 100 = 0.7 alpha
                // over 2 seconds. Full transparency gives alpha 0, which also triggers
                // MakeInvisible(false).
                toTransparency = Math.Abs(toTransparency - 100);
                toTransparency /= 100;
                tweenMO.SetTargetColor(new Color(1, 1, 1, toTransparency), length);
                if (Math.Abs(toTransparency)  < 0.0001f) {
                    tweenMO.MakeInvisible(false);
                }
                tweenMO.Unsuspend();
            }
        }
    }

    /// <summary>
    /// Fades the two named objects over 0.7 seconds, then 2 seconds later runs HideEric2 by name
    /// through Invoke.
    /// </summary>
    public void FadeEricOut() {
        FadeOutObject("Eric2",0.7f);
        FadeOutObject("Eric2Shadow50p",0.7f);
        Invoke("HideEric2",2f);
    }
    public void HideEric2() {
        ChangeAnimationOfObject("Invisible","Eric2",false);
        MakeInvisible("Eric2",true);
    }
    
    /// <summary>
    /// Fade helpers: default 2 seconds, fade-out to alpha 0, fade-in to alpha 1, all through
    /// FadeObjectTo.
    /// </summary>
    public void FadeOutObject(string nameOfObject) {
        FadeOutObject(nameOfObject,2f);
    }
    public void FadeOutObject(string nameOfObject,float time) {
        FadeObjectTo(nameOfObject,time,0f);
    }
    public void FadeInObject(string nameOfObject,float time) {
        FadeObjectTo(nameOfObject,time,1f);
    }
    /// <summary>
    /// Sets the object's colour to white with the given alpha through its MoveObject. Times above
    /// 0.01 tween and call Unsuspend; shorter times apply instantly without calling Unsuspend.
    /// Objects without MoveObject are left alone.
    /// </summary>
    public void FadeObjectTo(string nameOfObject,float time, float alphaValue) {
        if (!string.IsNullOrEmpty(nameOfObject)) {
            //fade in/out object
            GameObject sp = GameObjectFind(nameOfObject);
            if (sp) {
                MoveObject mo = sp.GetComponent<MoveObject>();
                if (mo) {
                    if (time > 0.01f) {
                        mo.SetTargetColor(new Color(1,1,1,alphaValue),time);
                        mo.Unsuspend();
                    } else {
                        mo.SetTargetColor(new Color(1,1,1,alphaValue),true);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Queues adding the named item; the step does the adding when it runs. The DontNotify variant
    /// marks the step so the collect is not announced.
    /// </summary>
    public void QueueCollectToInventory(string go) {
        AnimationStep collectItem = new AnimationStep();
        collectItem.SetCollectItem(go);
        theBgEvents.AddToAfterMovementAnimationQueue(collectItem);
    }
    public void QueueCollectToInventoryDontNotify(string go) {
        AnimationStep collectItem = new AnimationStep();
        collectItem.SetCollectItem(go);
        collectItem.SetDontNotifyOfCollect();
        theBgEvents.AddToAfterMovementAnimationQueue(collectItem);
    }
    /// <summary>
    /// Name-based collect only queues the item; no animation, sound or flag step is added.
    /// </summary>
    public void CollectToInventory(string go) {
        QueueCollectToInventory(go);
    }

    /// <summary>
    /// Adds the item at once unless already held. The "&lt;name&gt;Invisible" flag is set only when
    /// an object of that name is in the scene; the inventory is then saved and redrawn.
    /// </summary>
    public void CollectToInventoryDirectly(string go) {
        if (!ObjectIsInInventory(go)) {
            if (GameObjectFind(go) != null) {
                SetFlag(go + "Invisible", true);
            }
            
            if (!theInventory) {
                theInventory = gameObject.GetComponent<Inventory> ();
            }
            theInventory.AddGameObjectByName(go);
            RefreshInventorySaveAndDisplay();
        }
    }

    /// <summary>
    /// Same steps as CollectToInventoryDirectly, but passes false to AddGameObjectByName.
    /// </summary>
    public void CollectToInventoryDirectlyAndDontNotify(string go) {
        if (!ObjectIsInInventory(go)) {
            if (GameObjectFind(go) != null) {
                SetFlag(go + "Invisible", true);
            }
            
            if (!theInventory) {
                theInventory = gameObject.GetComponent<Inventory> ();
            }
            theInventory.AddGameObjectByName(go,false);
            RefreshInventorySaveAndDisplay();
        }
    }

    /// <summary>
    /// Queues a full pickup for objects with a MoveObject: protagonist interact held for half the
    /// interact clip, plop sound, the collect if not already held, the object vanishing after
    /// another half clip, then idle. The "&lt;name&gt;Invisible" flag is queued in every case,
    /// keyed by the object name.
    /// </summary>
    public void CollectToInventory(GameObject go) {
        MoveObject mO = go.GetComponent<MoveObject>();
        string animationName  = go.name;
        if (mO != null) {
            float length =  theAniLength.GetLengthOfAnimation(InteractString) / 2;
            AnimationStep doInteract = new AnimationStep();
            doInteract.SetAnimationUsesProtagonist();
            doInteract.SetAnimationState(AnimationPicker.AnimState.Interact);
            doInteract.SetTimeAfterStart(length);
            theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
            QueuePlop();
            if (!ObjectIsInInventory(animationName))   {
                QueueCollectToInventory(animationName);
            }

            
            AnimationStep goInvisible = new AnimationStep(mO);
            goInvisible.MakeImmediatelyInvisible();
            goInvisible.SetTimeAfterStart(length);
            theBgEvents.AddToAfterMovementAnimationQueue(goInvisible);
            QueueIdleAnimation();
        }
        QueueSetFlag(animationName  + "Invisible",true);
    }

    /// <summary>
    /// Crouch pickup for objects with a MoveObject: crouch interact held for half the "Crouch"
    /// clip, plop, the object vanishing after 0.05 seconds, idle, then the collect. The flag is
    /// queued in every case.
    /// </summary>
    public void CollectToInventoryCrouch(GameObject go) {
        MoveObject mO = go.GetComponent<MoveObject>();
        if (mO != null) {
            float length =  theAniLength.GetLengthOfAnimation("Crouch") / 2;
            AnimationStep doInteract = new AnimationStep();
            doInteract.SetAnimationUsesProtagonist();
            doInteract.SetAnimationState(AnimationPicker.AnimState.ModifiedInteract);
            doInteract.SetTimeAfterStart(length);
            theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
            QueuePlop();
            AnimationStep goInvisible = new AnimationStep(mO);
            goInvisible.MakeImmediatelyInvisible();
            goInvisible.SetTimeAfterStart(0.05f);
            theBgEvents.AddToAfterMovementAnimationQueue(goInvisible);

            QueueIdleAnimation();
            if (!ObjectIsInInventory(go.name))   {
                QueueCollectToInventory(go.name);
            }
        }
        QueueSetFlag(go.name + "Invisible",true);
    }
    /// <summary>
    /// Queues only the collect (if not held) and making the object invisible; no animation, sound
    /// or flag step.
    /// </summary>
    public void CollectToInventoryWithoutAnimating(GameObject go) {
        //make invisible on top of queue
        if (!ObjectIsInInventory(go.name))   {
            QueueCollectToInventory(go.name);
        }
        QueueMakeInvisibleByName(go.name);
    }

    /// <summary>
    /// Hides the inventory, removes the item, clears the active item if it was this one, then saves
    /// and redraws. RemoveFromInventoryDirectly performs the same steps.
    /// </summary>
    public void RemoveFromInventory(string objectName) {
        theGui.HideInventory ();
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        theInventory.RemoveGameObject(objectName);
        if (persist.GetActiveInventory().Equals(objectName)) {
            ResetActiveItemInInventory();
        }
        RefreshInventorySaveAndDisplay();
    }

    /// <summary>
    /// Queued removal; the step removes the item when it runs.
    /// </summary>
    public void QueueRemoveFromInventory(string item) {
        AnimationStep removeItem = new AnimationStep();
        removeItem.SetRemoveItem(item);
        theBgEvents.AddToAfterMovementAnimationQueue(removeItem);
    }

    public void RemoveFromInventoryDirectly(string objectName) {
        theGui.HideInventory ();
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        theInventory.RemoveGameObject(objectName);
        if (persist.GetActiveInventory().Equals(objectName)) {
            ResetActiveItemInInventory();
        }
        RefreshInventorySaveAndDisplay();
    }

    /// <summary>
    /// Empties the inventory, clears the active item unconditionally, then saves and redraws.
    /// </summary>
    public void ClearInventorySave() {
        theGui.HideInventory ();
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        theInventory.RemoveAllObjects ();
        ResetActiveItemInInventory();
        RefreshInventorySaveAndDisplay();
    }
    /// <summary>
    /// Writes the inventory through NCPlayerPrefs and flushes PlayerPrefs to disk before redrawing,
    /// so a crash after this call keeps the change.
    /// </summary>
    public void RefreshInventorySaveAndDisplay() {
        NCPlayerPrefs.InventoryWrite ();
        PlayerPrefs.Save();
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        if (theGui != null) {
            theGui.DisplayInventory(theInventory.GetTheInventory());
        }
        NCGUI.RebuildInventoryNow();
    }
    /// <summary>
    /// The plain rename only queues; use the Directly variant for an immediate change.
    /// </summary>
    public void ChangeNameOfObjectInInventory(string oldName, string newName) {
        QueueChangeNameOfObjectInInventory(oldName, newName);
    }

    public void QueueChangeNameOfObjectInInventory(string oldName, string newName) {
        AnimationStep renameItem = new AnimationStep();
        renameItem.SetRenameItem(oldName,newName);
        theBgEvents.AddToAfterMovementAnimationQueue(renameItem);
    }

    /// <summary>
    /// Renames at once and always clears the active item, even if another item was active, then
    /// saves and redraws.
    /// </summary>
    public void ChangeNameOfObjectInInventoryDirectly(string oldName,string newName) {
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        theInventory.ChangeNameOfObject(oldName,newName);
        ResetActiveItemInInventory();
        RefreshInventorySaveAndDisplay();
    }
    /// <summary>
    /// Asks the inventory whether the item name is present, re-fetching the Inventory component if
    /// needed.
    /// </summary>
    public bool ObjectIsInInventory(string on) {
        if (!theInventory) {
            theInventory = gameObject.GetComponent<Inventory> ();
        }
        return theInventory.ObjectIsInInventory(on);
    }
    /// <summary>
    /// Clears the active item in persist and restores the normal cursor.
    /// </summary>
    public void ResetActiveItemInInventory() {
        persist.SetActiveInventory(string.Empty);
        theGui.ChangeToRegularCursor();
    }
    //wait
    public void Wait(float timeToWait) {
        StartCoroutine("WaitTime",timeToWait);
    }

    /// <summary>
    /// Starts the race on the background's RacesBG component, if the background has one.
    /// </summary>
    public void MoveSliders() {
        GameObject go = FindBackgroundObject();
        if(go != null) {
            RacesBG rb = go.GetComponent<RacesBG>();
            if(rb != null) {
                rb.InitializeRace();
            }
        }
    }
    
    /// <summary>
    /// Blocks the cursor for the wait and shows it again afterwards. Values above 10 are divided by
    /// 40: 80 becomes 2 seconds, while 10 stays 10 seconds.
    /// </summary>
    private IEnumerator WaitTime(float timeToWait) {
        if(timeToWait > 10f) {
            timeToWait /= 40f;
        }
        theGui.MakeCursorInactive();
        theGui.AddTimeToTimer(timeToWait);
        yield return new WaitForSeconds(timeToWait);
        theGui.ShowCursor();
    }

    /// <summary>
    /// Fades the object named "NellysShadow" out over 0.15 seconds.
    /// </summary>
    private void FadeOutNellysShadow() {
        FadeOutObject("NellysShadow",0.15f);
    }
    /// <summary>
    /// Forgets the cached background and bci so the next lookup searches the scene, as needed after
    /// a scene change.
    /// </summary>
    public void ResetBackgroundObject() {
        theBGOfThisScene = null;
        bci = null;
    }
    /// <summary>
    /// Returns the cached background, or searches the object named "Background" and then every
    /// object tagged "BackgroundTag", accepting only one carrying BackgroundClassInteractive. bci
    /// is overwritten during the search, so after a failure it is left null.
    /// </summary>
    public GameObject FindBackgroundObject() {
        if (theBGOfThisScene != null) {
            return theBGOfThisScene;
        }
        GameObject bg = GameObject.Find("Background");
        if (bg != null) {
            bci = bg.GetComponent<BackgroundClassInteractive>();
            
            if (bci != null) {
                theBGOfThisScene = bg;
                return bg;
            }
        }
        GameObject[] theBackgrounds = GameObject.FindGameObjectsWithTag("BackgroundTag");
        foreach (GameObject go in theBackgrounds) {
            if (go != null) {
                bci = go.GetComponent<BackgroundClassInteractive>();
                if (bci != null) {
                    theBGOfThisScene = go;
                    return go;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns bci, resolving it through the background when needed; null when no background class
    /// exists.
    /// </summary>
    public BackgroundClassInteractive FindBackgroundClassInteractive() {
        if (bci) {
            return bci;
        }
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (theBGOfThisScene != null) {
            BackgroundClassInteractive bc = theBGOfThisScene.GetComponent<BackgroundClassInteractive>();
            if (bc) {
                bci = bc;
                return bci;
            }
        }
        return null;
    }
    /// <summary>
    /// Raises theBgEvents.rebuildingWalkwaysNow before anything else, even when the object is not
    /// found, then tags the object as a polygon walkway, moves it to layer 9 and registers it with
    /// the background.
    /// </summary>
    public void ActivatePolygonWalkway(string pwwName) {
        if(theBgEvents != null) {
            theBgEvents.rebuildingWalkwaysNow = true;
        }
        GameObject pWW = GameObjectFind(pwwName);
        if (pWW != null) {
            if (theBGOfThisScene == null) {
                theBGOfThisScene = FindBackgroundObject();
            }
            if (bci != null) {
                pWW.tag = "PolygonWalkwayTag";
                pWW.layer = 9;
                bci.AddPolygonWalkway(pWW);
            }
        }
    }
    /// <summary>
    /// Activates the group's inactive children and registers each as a walkway; children already
    /// active are skipped, so they are not added twice. FinalizeWalkways runs once after the loop.
    /// </summary>
    public void ActivateWalkwayGroup(string groupName) {
        if(theBgEvents != null) {
            theBgEvents.rebuildingWalkwaysNow = true;
        }
        GameObject groupContainer = GameObjectFind(groupName);
        if (groupContainer != null) {
            if (theBGOfThisScene == null) {
                theBGOfThisScene = FindBackgroundObject();
            }
            if (bci != null) {
                foreach (Transform pWW in groupContainer.transform) {
                    if (pWW != null) {
                        GameObject child = pWW.gameObject;
                        //not really necessary, isn't it? inactive parent makes
                        //all other objects inactive as well!
                        if (!child.activeSelf) {
                            pWW.gameObject.SetActive(true);
                            bci.AddWalkway(pWW.gameObject);
                        }
                    }
                }
                bci.FinalizeWalkways();
            }
        }
    }
    /// <summary>
    /// Unregisters and deactivates every child of the group regardless of its current state, then
    /// finalizes the walkways once.
    /// </summary>
    public void DeactivateWalkwayGroup(string groupName) {
        if(theBgEvents != null) {
            theBgEvents.rebuildingWalkwaysNow = true;
        }
        GameObject groupContainer = GameObjectFind(groupName);
        if (groupContainer != null) {
            if (theBGOfThisScene == null) {
                theBGOfThisScene = FindBackgroundObject();
            }
            if (bci != null) {
                foreach (Transform pWW in groupContainer.transform) {
                    if (pWW != null) {
                        bci.RemoveWalkway(pWW.gameObject);
                        pWW.gameObject.SetActive(false);
                    }
                }
                bci.FinalizeWalkways();
            }
        }
    }

    /// <summary>
    /// Dims every active "LightTag" light over 2 seconds: lights whose names contain "Directional"
    /// go to 0.2, all others to 0.
    /// </summary>
    public void DimLights() {
        GameObject[] allLights = 
            GameObject.FindGameObjectsWithTag("LightTag");
        foreach (GameObject go in allLights){
            LightScript ls = go.GetComponent <LightScript>();
            if (ls != null) {
                if (go.name.Contains("Directional")) {
                    ls.SetLightIntensity(0.2f,2.0f);
                } else {
                    ls.SetLightIntensity(0.0f,2.0f);
                }
                ls.Unsuspend ();
            }
        }
    }

    /// <summary>
    /// Restores each tagged light to its StandardBrightness; a value of 0.01 or less falls back to
    /// 0.5 for directional lights (2 s tween) and 2.0 for the others (1 s tween).
    /// </summary>
    public void UnDimLights() {
        GameObject[] allLights = 
            GameObject.FindGameObjectsWithTag("LightTag");
        foreach (GameObject go in allLights){
            LightScript ls = go.GetComponent <LightScript>();
            if (ls != null) {
                float normal = ls.StandardBrightness;
                if (go.name.Contains("Directional")) {
                    if (normal <= 0.01f) {
                        normal = 0.5f;
                    }
                    ls.SetLightIntensity(normal,2.0f);
                } else {
                    if (normal <= 0.01f) {
                        normal = 2.0f;
                    }
                    
                    ls.SetLightIntensity(normal,1.0f);
                }
                ls.Unsuspend ();
            }
        }
    }
    
    //making visible
    public void MakeVisible(string objectName) {
        ChangeVisibility (objectName,true,true);
    }
    public void MakeInvisible(string objectName, bool immediately) {
        ChangeVisibility (objectName,immediately,false);
    }
    /// <summary>
    /// Changes only the MoveObject's visibility; colliders and Animator are left as they are.
    /// </summary>
    public void MakeOnlyInvisible(string on) {
        GameObject objectForMove = GameObjectFind(on);
        if (objectForMove !=  null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            if (moveThis != null) {
                moveThis.MakeOnlyInvisible(true);
                moveThis.Unsuspend();
            }
        }
    }
    public void MakeOnlyVisible (string on) {
        GameObject objectForMove = GameObjectFind(on);
        if (objectForMove !=  null) {
            MoveObject moveThis = objectForMove.GetComponent <MoveObject>();
            if (moveThis != null) {
                moveThis.MakeOnlyVisible();
                moveThis.Unsuspend();
            }
        }
    }

    /// <summary>
    /// Tag-based counterparts of MakeInvisible and MakeVisible, acting on every active object with
    /// that tag.
    /// </summary>
    public void MakeInvisibleByTag(string tagName, bool immediately) {
        ChangeVisibilityByTag (tagName,immediately,false);
    }

    public void MakeVisibleByTag(string tagName) {
        ChangeVisibilityByTag (tagName,true,true);
    }
    //(de)activating objects
    public void ChangeVisibilityByTag (string tagName, bool immediately,bool visible) {
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag(tagName);
        if (allObjects != null && allObjects.Length > 0) {
            foreach (GameObject go in allObjects) {
                if (go != null) {
                    MoveObject mo = go.GetComponent<MoveObject>();
                    if (mo != null) {
                        if (!visible) {
                            mo.MakeInvisible(immediately);
                        } else {
                            mo.MakeVisible();
                        }
                        mo.Unsuspend();
                    }
                    Collider col = go.GetComponent<UnityEngine.Collider>();
                    if (col != null) {
                        if (!visible) {
                            col.enabled = false;
                        } else {
                            col.enabled = true;
                        }
                    } else {
                        Collider2D col2 = go.GetComponent<UnityEngine.Collider2D>();
                        if (col2 != null) {
                            if (!visible) {
                                col2.enabled = false;
                            } else {
                                col2.enabled = true;
                            }
                        }
                    }
                    Animator anim = go.GetComponent<UnityEngine.Animator>();
                    if (anim != null) {
                        if (!anim.enabled) {
                            anim.enabled = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows or hides through MoveObject, then enables or disables the 3D collider, or the 2D
    /// collider when there is no 3D one. The Animator is re-enabled in both directions.
    /// </summary>
    public void ChangeVisibility (string objectName, bool immediately,bool visible) {
        GameObject toChange = GameObjectFind(objectName);
        if (toChange != null) {
            MoveObject mo = toChange.GetComponent<MoveObject>();
            if (mo != null) {
                if (!visible) {
                    mo.MakeInvisible(immediately);
                } else {
                    mo.MakeVisible();
                }
                mo.Unsuspend();
            }
            Collider col = toChange.GetComponent<UnityEngine.Collider>();
            if (col != null) {
                if (!visible) {
                    col.enabled = false;
                } else {
                    col.enabled = true;
                }
            } else {
                Collider2D col2 = toChange.GetComponent<UnityEngine.Collider2D>();
                if (col2 != null) {
                    if (!visible) {
                        col2.enabled = false;
                    } else {
                        col2.enabled = true;
                    }
                }
            }
            Animator anim = toChange.GetComponent<UnityEngine.Animator>();
            if (anim != null) {
                if (!anim.enabled) {
                    anim.enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Draws a blue ray ten units toward -z from the converted point at z 22, visible for 20
    /// seconds in the editor's scene view; a (0,0) conversion draws nothing.
    /// </summary>
    public void DisplayAGSCoordinate(int x, int y) {
        Vector2 theCoordinates = 
            AGSCoordinateToUnity(x,y);
        if (theCoordinates != Vector2.zero) {
            Vector3 debugMe = new Vector3(theCoordinates.x, theCoordinates.y, 22);
            Debug.DrawRay (debugMe, Vector3.back * 10, Color.blue, 20, false );
        }
    }
    /// <summary>
    /// Maps an AGS pixel position onto the background: scale by background size over AGS size,
    /// subtract half the background, divide by 1000 and flip y. Returns Vector2.zero when no
    /// background class or no size is known, which callers read as failure.
    /// </summary>
    public Vector2 AGSCoordinateToUnity(int x, int y) {
        Vector2 theCoordinates = Vector2.zero;
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        y -= 75;//border needed!
        //my size / ags size * ags position - half of my size
        //(DefCen.x/AGSDC.x * AGSDC.y) - (DC.x/2)
        if (bci != null) {
            // AGS background size as stored on the background class; its height is reduced by 150
            // below before scaling.
            Vector2 agsBGSize = bci.GetOriginalBackgroundSize();
            GameObject bg = theBGOfThisScene.gameObject;
            if (bg != null) {
                Vector2 myBGSize = Vector2.zero;

                bool rendererUsed = false;
                bool spriteRendererUsed = false;
                Renderer rY = bg.GetComponent<Renderer>();
                if (rY) {
                    rendererUsed = true;
                    // A scaled mesh background (x scale outside 0.9–1.1) is measured from its
                    // local scale x and z times 10000; near-unit scales fall through to the sprite
                    // measure.
                    if(bg.transform.localScale.x < 0.9f || 
                              bg.transform.localScale.x > 1.1f) {
                        myBGSize = new Vector2(bg.transform.localScale.x * 10000,
                                          bg.transform.localScale.z * 10000);
                    } else {
                        rendererUsed = false;
                    }
                }
                // Sprite measure: world bounds times 1000; without a SpriteRenderer the
                // BoxCollider bounds are used the same way.
                if(!rendererUsed) {
                    spriteRendererUsed = true;
                    SpriteRenderer sp = bg.GetComponent<SpriteRenderer>();
                    if (sp) {
                        myBGSize = new Vector2 (sp.bounds.size.x * 1000, sp.bounds.size.y * 1000);
                    } else {
                        spriteRendererUsed = false;
                    }
                }
                if(!rendererUsed && !spriteRendererUsed) {
                    BoxCollider bc = bg.GetComponent<BoxCollider>();
                    if (bc) {
                        myBGSize = new Vector2 (bc.bounds.size.x * 1000, bc.bounds.size.y * 1000);
                    }
                }

                if (agsBGSize != Vector2.zero && myBGSize != Vector2.zero) {


                    // Example: AGS size (320, 350) becomes (320, 200); background (20000, 15000);
                    // input (240, 135) becomes y 60. x: 240 × 62.5 − 10000 = 5000 → 5; y: 60 × 75
                    // − 7500 = −3000 → −3 → 3. Result (5, 3).
                    agsBGSize.y = agsBGSize.y - 150;
                    float xFactor = myBGSize.x / agsBGSize.x;
                    float yFactor = myBGSize.y / agsBGSize.y;
                    float myX = (x*xFactor) - myBGSize.x / 2;
                    myX = myX  / 1000;
                    float myY = (y*yFactor) - myBGSize.y / 2;
                    myY = myY  / 1000;
                    myY = -myY;
                    theCoordinates =  new Vector2(myX,myY);
                }
            }
        }
        return theCoordinates;
    }
    /// <summary>
    /// Per-dialogue option switches kept in persist; the Always variants call persist's Always
    /// methods.
    /// </summary>
    public void DisableNumberInDialogue(string dialogueName, int optionToTurnOff) {
        persist.DisableNumberInDialogue(dialogueName, optionToTurnOff);
    }
    public void EnableNumberInDialogue(string dialogueName, int optionToTurnOn) {
        persist.EnableNumberInDialogue(dialogueName, optionToTurnOn);
    }

    public void AlwaysDisableNumberInDialogue(string dialogueName, int optionToTurnOff) {
        persist.AlwaysDisableNumberInDialogue(dialogueName, optionToTurnOff);
    }
    public void AlwaysEnableNumberInDialogue(string dialogueName, int optionToTurnOn) {
        persist.AlwaysEnableNumberInDialogue(dialogueName, optionToTurnOn);
    }

    /// <summary>
    /// Disables only a 3D Collider on the named object; 2D colliders are not touched.
    /// EnableCollider below mirrors it.
    /// </summary>
    public void DisableCollider(string objectName) {
        GameObject toChange = GameObjectFind(objectName);
        if (toChange != null) {
            Collider theColl = toChange.GetComponent<Collider>();
            if (theColl != null) {
                theColl.enabled = false;
            }
        }
    }
    public void EnableCollider(string objectName) {
        GameObject toChange = GameObjectFind(objectName);
        if (toChange != null) {
            Collider theColl = toChange.GetComponent<Collider>();
            if (theColl != null) {
                theColl.enabled = true;
            }
        }
    }
    /// <summary>
    /// Returns persist's flag value; persist must be set.
    /// </summary>
    public bool GetFlag(string setting) {
        if ( persist.Get(setting)) {
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// Writes a flag through persist, ignoring the call when persist is not yet set.
    /// </summary>
    public void SetFlag(string setting, bool value) {
        if (persist != null) {
            persist.Set(setting, value);
        }
    }
    /// <summary>
    /// Queues interact and then idle for the protagonist using wait-before-start times of 0.1 and
    /// 0.5 seconds instead of hold times.
    /// </summary>
    public void DoInteractAnimation() {
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationAsString(InteractString);
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetTimeBeforeStart(0.1f);
        if (theBgEvents != null) {
            theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
        }
        AnimationStep returnToIdle = new AnimationStep();
        returnToIdle.SetAnimationAsString(IdleString);
        returnToIdle.SetAnimationUsesProtagonist();
        returnToIdle.SetTimeBeforeStart(0.5f);
        if (theBgEvents != null) {
            theBgEvents.AddToAfterMovementAnimationQueue(returnToIdle);
        }
    }
    /// <summary>
    /// Queues idle, then interact held until 0.05 seconds before the interact clip ends, then idle
    /// again.
    /// </summary>
    public void QueueInteractAnimation() {
        QueueIdleAnimation();
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetAnimationState(AnimationPicker.AnimState.Interact);
        doInteract.SetTimeAfterStart(theAniLength.GetLengthOfAnimation(InteractString) - 0.05f);
        theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
        QueueIdleAnimation();
    }
    /// <summary>
    /// Crouch variant: idle, crouch held until 0.5 seconds before the "Crouch" clip ends, then
    /// idle.
    /// </summary>
    public void QueueCrouchAnimation() {
        QueueIdleAnimation();
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetAnimationState(AnimationPicker.AnimState.ModifiedInteract);
        doInteract.SetTimeAfterStart(theAniLength.GetLengthOfAnimation("Crouch") - 0.5f);
        theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
        QueueIdleAnimation();
    }
    /// <summary>
    /// Crouch held for half the "Crouch" clip, with no idle step afterwards.
    /// </summary>
    public void QueueHalflongCrouchAnimation() {
        QueueIdleAnimation();
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetAnimationState(AnimationPicker.AnimState.ModifiedInteract);
        doInteract.SetTimeAfterStart(theAniLength.GetLengthOfAnimation("Crouch") / 2);
        theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
    }
    /// <summary>
    /// Queues the protagonist's idle animation with a 0.05 second hold; many sequences use it to
    /// reset the pose.
    /// </summary>
    public void QueueIdleAnimation() {
        AnimationStep returnToIdle = new AnimationStep();
        returnToIdle.SetAnimationUsesProtagonist();
        returnToIdle.SetAnimationAsString(IdleString);
        returnToIdle.SetTimeAfterStart(0.05f);
        theBgEvents.AddToAfterMovementAnimationQueue(returnToIdle);
    }
    //level loading 
    
    public void QueueLevelLoad(int l, float additionalTime) {
        AnimationStep toL = new AnimationStep();
        toL.SetTimeBeforeStart(0.05f);
        toL.SetTimeAfterStart(0.01f);
        toL.SetLevelToLoad(l);
        toL.AddTimeToLevelLoad(additionalTime);
        theBgEvents.AddToAfterMovementAnimationQueue(toL);
    }
    public void QueueLevelLoad(int l) {
        AnimationStep toL = new AnimationStep();
        toL.SetTimeBeforeStart(0.05f);
        toL.SetTimeAfterStart(0.01f);
        toL.SetLevelToLoad(l);
        theBgEvents.AddToAfterMovementAnimationQueue(toL);
    }
    /// <summary>
    /// Loads at once through theBgEvents with false and 1 as the extra arguments.
    /// </summary>
    public void DoLevelLoad(int l) {
        theBgEvents.LoadLevelForApp(l, false, 1f);
    }
    /// <summary>
    /// Queued loads marked with SetWhiteWipe; the second overload also adds extra time.
    /// </summary>
    public void QueueWhiteLevelLoad(int l) {
        AnimationStep toL = new AnimationStep();
        toL.SetTimeBeforeStart(0.05f);
        toL.SetTimeAfterStart(0.01f);
        toL.SetLevelToLoad(l);
        toL.SetWhiteWipe();
        theBgEvents.AddToAfterMovementAnimationQueue(toL);
    }
    public void QueueWhiteLevelLoad(int l, float additionalTime) {
        AnimationStep toL = new AnimationStep();
        toL.SetTimeBeforeStart(0.05f);
        toL.SetTimeAfterStart(0.01f);
        toL.SetLevelToLoad(l);
        toL.SetWhiteWipe();
        toL.AddTimeToLevelLoad(additionalTime);
        theBgEvents.AddToAfterMovementAnimationQueue(toL);
    }
    //queuing animations
    public void QueueAnimationWithNameForObject(string theName,GameObject ob) {
        QueueAnimationWithNameForObject(theName,ob,false);
    }
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, GeneralGameQueue theQueue) {
        QueueAnimationWithNameForObject(theName,ob,false,false,theQueue);
    }
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, bool setToIdleFirst) {
        QueueAnimationWithNameForObject(theName,ob,setToIdleFirst,false);
    }
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, bool setToIdleFirst, GeneralGameQueue theQueue) {
        QueueAnimationWithNameForObject(theName,ob,setToIdleFirst,false,theQueue);
    }
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, bool setToIdleFirst, bool setToIdleAfter) {
        QueueAnimationWithNameForObject(theName,ob,setToIdleFirst,setToIdleAfter,0.001f,null);
    }
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, bool setToIdleFirst, bool setToIdleAfter, GeneralGameQueue theQueue) {
        QueueAnimationWithNameForObject(theName,ob,setToIdleFirst,setToIdleAfter,0.001f,theQueue);
    }
    /// <summary>
    /// Adds the animation step to theQueue when given, else to the after-movement queue. The
    /// optional idle steps before and after are always added through the overload without a queue,
    /// so they go to the after-movement queue.
    /// </summary>
    public void QueueAnimationWithNameForObject(string theName,GameObject ob, bool setToIdleFirst, 
                                                bool setToIdleAfter,float duration, GeneralGameQueue theQueue = null) {
        if(setToIdleFirst) {
            QueueAnimationWithNameForObject(IdleString,ob,false,false);
        }
        AnimationStep ownAni = new AnimationStep(ob);
        ownAni.SetAnimationAsString(theName);
        // The default 0.001 fails this test, so default steps keep AnimationStep's own timing;
        // only larger durations set a hold time.
        if(Math.Abs(duration) > 0.001f) {
            ownAni.SetTimeAfterStart(duration);
        }
        if(theQueue == null) {
            theBgEvents.AddToAfterMovementAnimationQueue(ownAni);
        } else {
            theQueue.AddToQueue (ownAni);
        }
        if(setToIdleAfter) {
            QueueAnimationWithNameForObject(IdleString,ob,false,false);
        }
    }
    /// <summary>
    /// Direction names (any containing Right, Left, Downward or Upward) hold the queue for 0.5
    /// seconds, other animations 0.1; "RightDownward" holds 0.5 and "LongInteract" 0.1.
    /// </summary>
    public void QueueAnimationForProtagonist(string theName) {
        bool setAfter = (theName.Contains("Right") ||
            theName.Contains("Left") ||
            theName.Contains("Downward") ||
            theName.Contains("Upward"));
        AnimationStep ownAni = new AnimationStep();
        ownAni.SetAnimationUsesProtagonist();
        ownAni.SetAnimationAsString(theName);
        if (!setAfter) {
            ownAni.SetTimeAfterStart(0.1f);
        } else {
            ownAni.SetTimeAfterStart(0.5f);
        }
        theBgEvents.AddToAfterMovementAnimationQueue(ownAni);
    }
    /// <summary>
    /// Looks the object up now, at queue time; unknown names add nothing and log nothing.
    /// </summary>
    public void QueueAnimationWithNameForObjectName(string anim, string ob) {
        GameObject gBut = GameObjectFind(ob);
        if (gBut != null) {
            QueueAnimationWithNameForObject(anim,gBut);
        }
    }
    public void QueueAnimationWithNameForObjectName(string anim, string ob, GeneralGameQueue theQueue) {
        GameObject gBut = GameObjectFind(ob);
        if (gBut != null) {
            QueueAnimationWithNameForObject(anim,gBut,theQueue);
        }
    }
    /// <summary>
    /// Queues the protagonist's interact held for half the interact clip, then the named animation
    /// on the object.
    /// </summary>
    public void QueueInteractionWithObjectAndDoAnimation(GameObject go, string theAnimation) {
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetAnimationState(AnimationPicker.AnimState.Interact);
        doInteract.SetTimeAfterStart(theAniLength.GetLengthOfAnimation(InteractString) / 2);
        theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
        QueueAnimationWithNameForObject(theAnimation, go);
    }

    //animationLength
    public float GetLengthOfAnimation(string aniName) {
        float length = 0;
        if(!string.IsNullOrEmpty(aniName)) {
            length = theAniLength.GetLengthOfAnimation(aniName);
        }
        return length;
    }

    //interact animation
    public void QueueHalflongInteractAnimation() {
        QueueIdleAnimation();
        AnimationStep doInteract = new AnimationStep();
        doInteract.SetAnimationUsesProtagonist();
        doInteract.SetAnimationState(AnimationPicker.AnimState.Interact);
        doInteract.SetTimeAfterStart(theAniLength.GetLengthOfAnimation(InteractString) / 2);
        theBgEvents.AddToAfterMovementAnimationQueue(doInteract);
    }
    //visible
    public void QueueMakeVisible(MoveObject go) {
        AnimationStep makeVis = new AnimationStep(go);
        makeVis.MakeVisible();
        theBgEvents.AddToAfterMovementAnimationQueue(makeVis);
    }
    public void QueueMakeOnlyVisible(MoveObject go) {
        AnimationStep makeOnlyVis = new AnimationStep(go);
        makeOnlyVis.MakeOnlyVisible();
        theBgEvents.AddToAfterMovementAnimationQueue(makeOnlyVis);
    }
    public void QueueMakeOnlyInvisible(MoveObject go) {
        AnimationStep makeOnlyInvis = new AnimationStep(go);
        makeOnlyInvis.MakeOnlyInvisible();
        theBgEvents.AddToAfterMovementAnimationQueue(makeOnlyInvis);
    }
    /// <summary>
    /// Name-based queued variants look the object up now and add nothing when it or its MoveObject
    /// is missing.
    /// </summary>
    public void QueueMakeVisibleByName(string theName) {
        GameObject toMakeVisible = GameObjectFind(theName);
        if (toMakeVisible != null) {
            MoveObject mo = toMakeVisible.GetComponent<MoveObject>();
            if (mo != null) {
                QueueMakeVisible(mo);
            }
        }
    }
    public void QueueMakeOnlyVisibleByName(string theName) {
        GameObject toMakeVisible = GameObjectFind(theName);
        if (toMakeVisible != null) {
            MoveObject mo = toMakeVisible.GetComponent<MoveObject>();
            if (mo != null) {
                QueueMakeOnlyVisible(mo);
            }
        }
    }
    public void QueueMakeOnlyInvisibleByName(string theName) {
        GameObject toMakeVisible = GameObjectFind(theName);
        if (toMakeVisible != null) {
            MoveObject mo = toMakeVisible.GetComponent<MoveObject>();
            if (mo != null) {
                QueueMakeOnlyInvisible(mo);
            }
        }
    }
    //invisible
    public void QueueMakeInvisible(MoveObject go) {
        AnimationStep makeInvis = new AnimationStep(go);
        makeInvis.MakeInvisible();
        theBgEvents.AddToAfterMovementAnimationQueue(makeInvis);
    }
    public void QueueMakeInvisibleByName(string theName) {
        GameObject toMakeVisible = GameObjectFind(theName);
        if (toMakeVisible != null) {
            MoveObject mo = toMakeVisible.GetComponent<MoveObject>();
            if (mo != null) {
                QueueMakeInvisible(mo);
            }
        }
    }
    //dialogue
    public void QueueDoDialogue(string dn) {
        QueueDoDialogue(dn,0);
    }
    public void QueueDoDialogue(string dn, int chapter) {
        QueueDoDialogue(dn,chapter, 0.01f);
    }
    /// <summary>
    /// ActiveDialogue is set at queue time, not when the step runs; an unknown dialogue queues
    /// nothing.
    /// </summary>
    public void QueueDoDialogue(string dn, int chapter, float duration) {
        DialoguePlan dp = theFileLoader.GetDialogue(dn);
        if (dp != null) {
            persist.ActiveDialogue = dn;
            AnimationStep doTheD = new AnimationStep(dp);
            doTheD.SetStartChapter(chapter);
            doTheD.SetTimeBeforeStart(duration);
            theBgEvents.AddToAfterMovementAnimationQueue(doTheD);
        }
    }

    /// <summary>
    /// Queues a flag write so it happens in order with the other queued steps.
    /// </summary>
    public void QueueSetFlag(string toSet, bool value) {
        AnimationStep setFlag = new AnimationStep();
        setFlag.SetFlag(toSet, value);
        theBgEvents.AddToAfterMovementAnimationQueue(setFlag);
    }
    public void QueueSetTutorialNote(string theNote) {
        AnimationStep setNote = new AnimationStep ();
        setNote.SetTutorialNote (theNote);
        theBgEvents.AddToAfterMovementAnimationQueue(setNote);
        
    }
	/// <summary>
	/// Holds the queue for the Gui's reading time of the line plus 0.1 seconds; an empty line holds
	/// 0.6 seconds in total.
	/// </summary>
	public void QueueDisplayStringWithNumber(int theNumber) {
        KeyValuePair<int,string> toDisplay = GetStringFromFile(theNumber);
        float timeNeeded = 0.5f;
        if (!string.IsNullOrEmpty(toDisplay.Value)) {
            timeNeeded = theGui.TimeForSentence(toDisplay.Key, toDisplay.Value, false);
        }
        AnimationStep displayString = new AnimationStep ();
        displayString.SetStringToDisplay(theNumber);
        displayString.SetTimeAfterStart(timeNeeded + 0.1f);
        theBgEvents.AddToAfterMovementAnimationQueue(displayString);
	}
    /// <summary>
    /// Shows the line but holds the queue only 0.05 seconds, so later steps overlap it.
    /// </summary>
    public void QueueDisplayStringWithNumberNoWait(int theNumber) {
        AnimationStep displayString = new AnimationStep ();
        displayString.SetStringToDisplay(theNumber);
        displayString.SetTimeAfterStart(0.05f);
        theBgEvents.AddToAfterMovementAnimationQueue(displayString);
    }
    public void QueueDisplayString(KeyValuePair<int,string> ts) {
        AnimationStep displayString = new AnimationStep ();
        displayString.SetStringToDisplay(ts);
        theBgEvents.AddToAfterMovementAnimationQueue(displayString);
    }
    //wait
    public void QueueWait(float sec, GeneralGameQueue theQueue = null) {
        AnimationStep w8 = new AnimationStep();
        w8.WaitAWhile(sec);
        if(theQueue == null) {
            theBgEvents.AddToAfterMovementAnimationQueue(w8);
        } else {
            theQueue.AddToQueue (w8);
        }
    }
    /// <summary>
    /// Queues a call to a method of this class by name; null or empty names are ignored.
    /// </summary>
    public void QueueInvokeInFunctionCalls(string functionName) {
        if(!string.IsNullOrEmpty(functionName)) {
            AnimationStep inv = new AnimationStep();
            inv.SetInvokeFunctionByName(functionName);
            theBgEvents.AddToAfterMovementAnimationQueue(inv);
        }
    }

    /// <summary>
    /// Answers false when no instance has run Start or that instance has been destroyed, since
    /// Unity's bool test on a destroyed object is false.
    /// </summary>
    internal static bool StaticGetFlag(string setting) {
        if (lastFunctionCalls) {
            return lastFunctionCalls.GetFlag(setting);
        } else {
            return false;
        }
    }

    public void CloseOverlays() {
        NCGUI.ClearOverlay(false);
    }
    public void ActTwoCheck() {
        if (GetFlag("gotPapersMarque") && GetFlag("gotPassage") &&
            GetFlag("gotDetector")) {
            QueueBlockTouchEvent ();
            QueueAnimationForProtagonist("Downward");
            QueueDisplayStringWithNumber(2626);
            if (PersistentScript.GetLoadedLevel() == 8) {
                QueueDisplayStringWithNumber(2627);
            } else if (PersistentScript.GetLoadedLevel() == 10) {
                QueueDisplayStringWithNumber(2628);
            } else {
                QueueDisplayStringWithNumber(2629);
            }
            SetFlag("trialOn",true);
            QueueUnblockTouchEvent ();
            QueueLevelLoad(9);
        }
    }

    /// <summary>
    /// MoveObject of the protagonist, or null when either is missing.
    /// </summary>
    public MoveObject GetNellyMover() {
        MoveObject theNelly = null;
        GameObject theProt = FindProtagonist();
        if (theProt != null) {
            theNelly = theProt.GetComponent<MoveObject>();
        }
        return theNelly;
    }
    /// <summary>
    /// AnimationPicker of the protagonist, or null when either is missing.
    /// </summary>
    public AnimationPicker GetNellyPicker() {
        AnimationPicker theNelly = null;
        GameObject theProt = FindProtagonist();
        if (theProt != null) {
            theNelly = theProt.GetComponent<AnimationPicker>();
        }
        return theNelly;
    }
    /// <summary>
    /// Forwards to the background class after making sure the background was searched.
    /// </summary>
    public void AfterMovie() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci != null && bci != null) {
            bci.AfterMovie();
        }
    }
    /// <summary>
    /// Decides whether the inventory pull tabs may be active for the loaded level: levels 0 and 34
    /// or above (except 37) never, 29 and 15 never, and 10, 33, 1 and 30 only depending on the
    /// setting or flags shown; all other levels allow it.
    /// </summary>
    public bool ShouldInventoryActivate() {
        bool activate = true;
        int loadedLevel = PersistentScript.GetLoadedLevel();
        if ((loadedLevel >= 34  && loadedLevel != 37) ||
            loadedLevel == 0){
            activate = false;
        } else if (loadedLevel == 10 && GetValueForSetting("cutscene") == 7) {
            activate = false;
        } else if(loadedLevel == 29) {
            activate = false;
        } else if (loadedLevel == 33 && 
            (GetFlag("hadFlashback") || GetFlag("winMinigame"))) {
            activate = false;
        } else if(loadedLevel == 1 && !GetFlag("startSceneSeen")) {
            activate = false;
        } else if(loadedLevel == 30 && !GetFlag("beenGloomholmBeach")) {
            activate = false;
        } else if(loadedLevel == 15) {
            activate = false;
        }
        return activate;
    }
    /// <summary>
    /// Sets pull tabs (off when fading out; on when fading in if ShouldInventoryActivate allows and
    /// no movie runs) and starts a transition chosen by substring: "clock", else "iris", else fade.
    /// White colour applies only to the fade.
    /// </summary>
    public void DoWipe(string type, float rate, bool fadeOut, bool whiteWipe =false) {
        bool activate = ShouldInventoryActivate();
        if(fadeOut) {
            NCGUI.SetPullTabsActiveState(false);
        } else {
            if (!bci) {
                GameObject bg = FindBackgroundObject();
                if (bg) {
                    bci = bg.GetComponent <BackgroundClassInteractive >();
                }
            }
            if(bci) {
                if(!bci.MovieActive) {
                    NCGUI.SetPullTabsActiveState(activate);
                }
            } else {
                NCGUI.SetPullTabsActiveState(activate);
            }
        }
        if(type.IndexOf("clock",StringComparison.OrdinalIgnoreCase) >= 0) {
            NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe,rate,fadeOut);
        } else if (type.IndexOf("iris",StringComparison.OrdinalIgnoreCase) >= 0) {
            NCGUI.StartTransition(NCGUI.TransitionTypes.iris,rate,fadeOut);
        } else {
            NCGUI.StartTransition(NCGUI.TransitionTypes.fade,rate,fadeOut);
            if(whiteWipe) {
                NCGUI.OverrideTransitionTargetColour(Color.white);
            }
        }
    }
    /// <summary>
    /// Direct clock-wipe transitions; out passes true and in passes false as the fadeOut argument.
    /// </summary>
    public void DoClockWipeOut(float rate) {
        NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe,rate,true);
    }

    public void DoClockWipeIn(float rate) {
        NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe,rate,false);
    }
 
    /// <summary>
    /// Wipes out and back in over 0.2 seconds each; the parameterless DoClockWipeIn runs after 0.2
    /// seconds through Invoke and restores the pull tabs.
    /// </summary>
    public void DoWildClockWiping() {
        NCGUI.SetPullTabsActiveState(false);
        DoClockWipeOut(0.2f);
        Invoke ("DoClockWipeIn", 0.2f);
    }

    public void DoClockWipeIn() {
        bool activate = ShouldInventoryActivate();
        DoClockWipeIn(0.2f);
        NCGUI.SetPullTabsActiveState(activate);
    }
    /// <summary>
    /// Queued clock wipe: the AnimationStep constructor takes the duration and false here, true in
    /// QueueClockWipeIn.
    /// </summary>
    public void QueueClockWipeOut(float t) {
        AnimationStep csWipe = new AnimationStep(t, false);
        theBgEvents.AddToAfterMovementAnimationQueue(csWipe);
    }

    /// <summary>
    /// Queued wipe of the named type, optionally marked white.
    /// </summary>
    public void QueueWipe(string type, float time, bool fadeIn, bool white = false) {
        AnimationStep csWipe = new AnimationStep(type, time , fadeIn);
        if(white) {
            csWipe.SetWhiteWipe();
        }
        theBgEvents.AddToAfterMovementAnimationQueue(csWipe);
    }

    public void QueueClockWipeIn(float t) {
        AnimationStep csWipe = new AnimationStep(t, true);
        theBgEvents.AddToAfterMovementAnimationQueue(csWipe);
    }
    
    /// <summary>
    /// Blocks touch now and schedules UnblockTouchEvents after s seconds through Invoke; the delay
    /// follows Time.timeScale.
    /// </summary>
    public void BlockInputForSeconds(float s) {
        theBgEvents.SetBlockTouchEventsForScript(true, false);
        theBgEvents.blockTouchForSeconds = true;
        Invoke("UnblockTouchEvents", s);
    }

    /// <summary>
    /// Block forms differ only in the second argument to SetBlockTouchEventsForScript: false here,
    /// true in the Long variant.
    /// </summary>
    public void BlockTouchEvents() {
        theBgEvents.SetBlockTouchEventsForScript(true, false);
    }
    public void BlockTouchEventsLong() {
        theBgEvents.SetBlockTouchEventsForScript(true,true);
    }
    /// <summary>
    /// Clears the timed-block flag as well as the script block, so it also ends a
    /// BlockInputForSeconds early.
    /// </summary>
    public void UnblockTouchEvents() {
        theBgEvents.blockTouchForSeconds = false;
        theBgEvents.SetBlockTouchEventsForScript(false, false);
    }

    /// <summary>
    /// Queued input blocking: a timed block, an open-ended block and an unblock step.
    /// </summary>
    public void QueueBlockInputForSeconds(float s) {
        AnimationStep blockInput = new AnimationStep();
        blockInput.SetBlockInput(s);
        theBgEvents.AddToAfterMovementAnimationQueue(blockInput);
    }

    public void QueueBlockTouchEvent() {
        AnimationStep blockInput = new AnimationStep();
        blockInput.SetBlockInput();
        theBgEvents.AddToAfterMovementAnimationQueue(blockInput);
    }

    public void QueueUnblockTouchEvent() {
        AnimationStep unblockInput = new AnimationStep();
        unblockInput.SetUnblockInput();
        theBgEvents.AddToAfterMovementAnimationQueue(unblockInput);
        
    }
	/// <summary>
	/// Converts AGS coordinates and walks the named object there at z 21.99 over time seconds; a
	/// (0,0) conversion is ignored.
	/// </summary>
	public void MoveNPCToAGSPosition(int xCoord,int yCoord,string oName,float time) {
        Vector2 theCoordinates = 
            AGSCoordinateToUnity(xCoord,yCoord);
        if (theCoordinates != Vector2.zero) {
            MoveNPCToPosition(new Vector3(theCoordinates.x,
                                          theCoordinates.y,21.99f),oName,time);
        }
	}
    /// <summary>
    /// Starts the walk animation and a timed MoveObject tween, and schedules ChangeToIdle after the
    /// same time, remembering the name in aniToTurnOff.
    /// </summary>
    public void MoveNPCToPosition(Vector3 coord, string oName, float time) {        
        GameObject movingNPC = GameObjectFind(oName);
        if (movingNPC != null) {
            AnimationPicker ap = movingNPC.GetComponent<AnimationPicker>();
            if (ap != null) {
                ap.ChangeAnimationStateOrDirectionOrBoth("Walk");
                aniToTurnOff = oName;
                Invoke ("ChangeToIdle",time);
            }
            MoveObject mo = movingNPC.GetComponent<MoveObject>();
            if (mo != null) {
                mo.SetTargetPosition(coord,time);
                mo.Unsuspend ();
            }
        }
    }
    /// <summary>
    /// Sets the remembered object to idle and clears the name; does nothing when the name was
    /// already cleared or overwritten with an empty string.
    /// </summary>
    void ChangeToIdle() {
        if (string.IsNullOrEmpty(aniToTurnOff)) {
            return;
        }
        GameObject movingNPC = GameObjectFind(aniToTurnOff);
        if (movingNPC != null) {
            AnimationPicker ap = movingNPC.GetComponent<AnimationPicker>();
            if (ap != null) {
                ap.ChangeAnimationStateOrDirectionOrBoth(IdleString);
            }
        }
        aniToTurnOff = string.Empty;
    }

    /// <summary>
    /// Wash sequence: 2 s later WashFirstPart moves and faces the protagonist, 1.5 s later
    /// WashSecondPart shows and plays the fleece or shirt object, and after the "Wash" clip
    /// StopWash hides both and unblocks touch. The choice travels through aniToTurnOff.
    /// </summary>
    public void WashFleece() {
        Wash(true);
    }
    public void WashShirt() {
        Wash(false);
    }
    public void Wash(bool fleece) {
        if(fleece) {
            aniToTurnOff = "fleece";
        } else {
            aniToTurnOff = string.Empty;
        }
        Invoke ("WashFirstPart", 2f);
    }
    void WashFirstPart() {
        MoveObject mO = GetNellyMover();
        mO.SetTargetPosition(new Vector3(-5.01f,-5.58f,21f),1f);
        mO.SetTargetSize(new Vector3(1f,1f,1f),1f);
        AnimationPicker theAP = GetNellyPicker();
        theAP.ChangeAnimationState(IdleString);
        theAP.ChangeAnimationDirection("Downward");
        Invoke("WashSecondPart",1.5f);
    }
    void WashSecondPart() {
        if(aniToTurnOff.Equals("fleece")) {
            MakeVisible("FleeceWash");
        } else {
            MakeVisible("ShirtWash");
        }
        AnimationPicker theAP = GetNellyPicker();
        AnimationPicker objectAP;
        if (aniToTurnOff.Equals("fleece")) {
            objectAP = GameObjectFind("FleeceWash").GetComponent<AnimationPicker>();           
        } else {
            objectAP = GameObjectFind("ShirtWash").GetComponent<AnimationPicker>();
        }
        objectAP.ChangeAnimationState(InteractString);
        theAP.ChangeAnimationState("Alt1");
        Invoke ("StopWash", theAniLength.GetLengthOfAnimation("Wash"));
    }
    void StopWash() {
        AnimationPicker theAP = GetNellyPicker();
        theAP.ChangeAnimationState(IdleString);
        MakeInvisible("FleeceWash",true);
        MakeInvisible("ShirtWash",true);
        UnblockTouchEvents();
        aniToTurnOff = string.Empty;
    }

    /// <summary>
    /// Plays the interact animation on "SeatWithWhiskey" with a creak sound from that source.
    /// </summary>
    public void ShowWhiskey() {
        ChangeAnimationOfObject(InteractString,"SeatWithWhiskey", false);
        DoSound("metalCreakSound_1","SeatWithWhiskey");
    }
    
    /// <summary>
    /// Hides the three named characters at once and sets the BridgeDemolished flag.
    /// </summary>
    public void HideBaronBaronessZandt() {
        MakeInvisible("Baron",true);
        MakeInvisible("Baroness",true);
        MakeInvisible("Zandt",true);
        SetFlag("BridgeDemolished", true);
    }
    
    public void BecomeGroupie() {
        QueueBlockTouchEvent();
        QueueAnimationWithNameForObjectName("SecondModifiedStatic","Nancy");
        QueueWait(0.4f);
        QueueAnimationWithNameForObjectName("ModifiedTalk","Nancy");
        QueueWait(0.1f);
        QueueAnimationWithNameForObjectName("ModifiedTalk","Nancy");
        QueueWait(0.2f);
        QueueDisplayStringWithNumber(2850);
        QueueDisplayStringWithNumber(2851);
        QueueDisplayStringWithNumber(2852);
        QueueAnimationWithNameForObjectName("SecondModifiedTalk","Nancy");
        QueueWait(1.4f);
        QueueMakeVisibleByName("Nancy_exit_behind");
        QueueMakeInvisibleByName("Nancy");
        QueueAnimationWithNameForObjectName(InteractString, "Nancy_exit_behind");
        QueueAnimationWithNameForObjectName(InteractString, "Nancy_exit_infront");
        QueueWait(0.6f);
        QueueMakeInvisibleByName("Nancy");
        QueueSetFlag("nancyGroupie",true);
        QueueAnimationForProtagonist("Left");
        QueueWait (1.5f);
        QueueDisplayStringWithNumber(2853);
        QueueWait (1.5f);
        QueueDisplayStringWithNumber(2854);
        QueueAnimationForProtagonist("Downward");
        QueueWait (1f);
        QueueDisplayStringWithNumber(2855);
        QueueUnblockTouchEvent();
    }
    /// <summary>
    /// Moves the camera through the background's CameraController, if any.
    /// </summary>
    public void MoveCamera(Vector3 tv) {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                cc.MoveCamera(tv);
            }
        }
    }

    /// <summary>
    /// Passes a time of 0 to the controller so the camera jumps.
    /// </summary>
    public void BeamCamera(Vector3 tv) {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                cc.MoveCamera(tv,0f);
            }
        }
    }
    /// <summary>
    /// Centres the camera on the protagonist, raised by 4.2 protagonist heights, keeping the
    /// camera's current z.
    /// </summary>
    public void MoveCameraToNelly() {
        MoveObject nelly = GetNellyMover();
        if (nelly != null) {
            Vector3 nellysPos = nelly.GetPosition();
            GameObject bg = FindBackgroundObject();
            if(bg!=null) {
                CameraController cc = bg.GetComponent<CameraController>();
                if(cc != null) {
                    cc.MoveCamera(new Vector3(nellysPos.x, 
                                                         nellysPos.y + nelly.GetSize().y * 4.2f,
                                                         cc.GetCamerasMoveObject().GetPosition().z),
                                                         true);
                }
            }
        }
    }
    /// <summary>
    /// Queued camera move with a default of 2 seconds.
    /// </summary>
    public void QueueMoveCamera(Vector3 cameraGoesTo) {
        QueueMoveCamera(cameraGoesTo, 2f);
    }

    /// <summary>
    /// Queued camera move to the protagonist raised by 3 heights; z comes from the camera's
    /// MoveObject, or 2 when it has none.
    /// </summary>
    public void QueueMoveCameraToNelly(float inTime) {
        MoveObject nelly = GetNellyMover();
        if (nelly != null) {
            Vector3 nellysPos = nelly.GetPosition();
            GameObject bg = FindBackgroundObject();
            if(bg!=null) {
                CameraController cc = bg.GetComponent<CameraController>();
                if(cc != null) {
                    MoveObject mo = cc.GetCamerasMoveObject();
                    if(mo) {
                        QueueMoveCamera(new Vector3(nellysPos.x, 
                                                    nellysPos.y + nelly.GetSize().y * 3,
                                                    mo.GetPosition().z),
                                                    inTime);
                    } else {
                        QueueMoveCamera(new Vector3(nellysPos.x, 
                                                    nellysPos.y + nelly.GetSize().y * 3,
                                                    2),
                                                    inTime);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The step carries the controller, target, duration and the manual-positioning mark; nothing
    /// is queued without a background CameraController.
    /// </summary>
    public void QueueMoveCamera(Vector3 cameraGoesTo, float inTime) {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                AnimationStep camMove = new AnimationStep();
                camMove.SetCameraController(cc);
                camMove.SetPositionForCameraMovement(cameraGoesTo);
                camMove.SetTimeForCameraMovement(inTime);
                camMove.SetPositionCameraManually();
                theBgEvents.AddToAfterMovementAnimationQueue(camMove);
            }
        }
    }

    /// <summary>
    /// Queued camera locks and unlock; each needs the background's CameraController.
    /// </summary>
    public void QueueBlockCameraHorizontal() {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                AnimationStep camMove = new AnimationStep();
                camMove.SetCameraController(cc);
                camMove.DisableHorizontalMovementOfCamera();
                theBgEvents.AddToAfterMovementAnimationQueue(camMove);
            }
        }
    }

    public void QueueBlockCameraVertical() {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                AnimationStep camMove = new AnimationStep();
                camMove.SetCameraController(cc);
                camMove.DisableVerticalMovementOfCamera();
                theBgEvents.AddToAfterMovementAnimationQueue(camMove);
            }
        }
    }

    public void QueueBlockCameraMovements() {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                AnimationStep camMove = new AnimationStep();
                camMove.SetCameraController(cc);
                camMove.DisableVerticalMovementOfCamera();
                camMove.DisableHorizontalMovementOfCamera();
                theBgEvents.AddToAfterMovementAnimationQueue(camMove);
            }
        }
    }

    public void QueueUnblockCameraMovements() {
        GameObject bg = FindBackgroundObject();
        if(bg!=null) {
            CameraController cc = bg.GetComponent<CameraController>();
            if(cc != null) {
                AnimationStep camMove = new AnimationStep();
                camMove.SetCameraController(cc);
                camMove.EnableMovementOfCamera();
                theBgEvents.AddToAfterMovementAnimationQueue(camMove);
            }
        }
    }
    /// <summary>
    /// Queued changes of game speed through AnimationStep.SetAppSpeed.
    /// </summary>
    public void QueueDoubleSpeed() {
        AnimationStep dbls = new AnimationStep();
        dbls.SetAppSpeed(2f);
        theBgEvents.AddToAfterMovementAnimationQueue(dbls);
    }

    public void QueueRegularSpeed() {
        AnimationStep dbls = new AnimationStep();
        dbls.SetAppSpeed(1f);
        theBgEvents.AddToAfterMovementAnimationQueue(dbls);
    }


    /// <summary>
    /// Time.timeScale also scales WaitForSeconds and Invoke delays, so speed changes shorten the
    /// timed sequences in this class. SetAppSpeed ignores values of 0.2 or less.
    /// </summary>
    public void DoubleSpeed() {
        Time.timeScale = 2f;
    }
    public void SetAppSpeed(float speed) {
        if(speed > 0.2f) {
            Time.timeScale = speed;
        }
    }
    public void RegularSpeed() {
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Passes the string to theBgEvents' CutTimeFromAnimationQueue.
    /// </summary>
    public void CutTimeFromAnimationQueue(string s) {
        theBgEvents.CutTimeFromAnimationQueue(s);
    }

    /// <summary>
    /// Ducks music to 0.3 over 1 second for dialogue, but only when the audio language is not "ZZ"
    /// and sound volume is above zero.
    /// </summary>
    public void DoDuckingForDialogues() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null && 
            !PersistentScript.GetStaticAudioLanguage().Equals("ZZ") &&
            PersistentScript.VolumeSound > 0) {
            bci.DuckNow(0.3f,1f);
        }
    }

    /// <summary>
    /// Forces music to silence immediately; DuckToSilence does the same over 1 second.
    /// </summary>
    public void DuckToSilenceNow() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null) {
            bci.ForceDuckToVolume(0,0);
        }
    }

    /// <summary>
    /// Turns background music off through the background class.
    /// </summary>
    public void BGMusicOff() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null) {
            bci.BGMusicOff();
        }
    }
    public void DuckToSilence() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null) {
            bci.ForceDuckToVolume(0,1f);
        }
    }
    /// <summary>
    /// Restores a forced duck over 1 second.
    /// </summary>
    public void UndoDuckToSilence() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null) {
            bci.UnDuckForceDuck (1f);
        }
    }
    public void UndoDuckingForDialogues() {
        UndoDucking();
    }
    /// <summary>
    /// Undoes dialogue ducking under the same language and volume conditions as
    /// DoDuckingForDialogues.
    /// </summary>
    public void UndoDucking() {
        if (theBGOfThisScene == null) {
            theBGOfThisScene = FindBackgroundObject();
        }
        if (bci && bci != null && 
            !PersistentScript.GetStaticAudioLanguage().Equals("ZZ") &&
            PersistentScript.VolumeSound > 0) {
            bci.UnDuckNow(1f);
        }
    }
    /// <summary>
    /// Applies an animation string at once; empty arguments, unknown objects and objects without
    /// AnimationPicker do nothing.
    /// </summary>
    public void DoAnimationForObject(string ani, string objectName) {
        if (string.IsNullOrEmpty(ani) || string.IsNullOrEmpty(objectName)) {
            return;
        }
        GameObject ob = GameObjectFind(objectName);
        if (ob != null) {
            AnimationPicker ap = ob.GetComponent<AnimationPicker>();
            if (ap != null) {
                ap.ChangeAnimationStateOrDirectionOrBoth(ani);
            }
        }
    }
    /// <summary>
    /// Queued speech-bubble and layer changes; each step only records its values and applies them
    /// when it runs.
    /// </summary>
    public void QueueSetLayerForObject(string objectName, string layerName, int layerPos) {
        AnimationStep setLayer = new AnimationStep();
        setLayer.SetLayerName(layerName);
        setLayer.SetObjectNameForLayer(objectName);
        setLayer.SetLayerPos(layerPos);
        theBgEvents.AddToAfterMovementAnimationQueue(setLayer);
    }
    public void QueueReverseSpeechBubble(string character) {
        AnimationStep revSpB = new AnimationStep();
        revSpB.SetReverseName(character);
        theBgEvents.AddToAfterMovementAnimationQueue(revSpB);
    }
    public void QueueOffsetSpeechBubble(string character, Vector2 newOffset) {
        AnimationStep offs = new AnimationStep();
        offs.SetBubbleName(character,newOffset);
        theBgEvents.AddToAfterMovementAnimationQueue(offs);
    }
    public void QueueChangeActiveSide(string character, string toChangeTo) {
        AnimationStep toCh = new AnimationStep();
        toCh.SetActiveSide(character,toChangeTo);
        theBgEvents.AddToAfterMovementAnimationQueue(toCh);
    }
    /// <summary>
    /// Sets the renderer's sorting layer when a name is given and its order when layerPos is
    /// non-zero, but copies both values to ObjectInteractive unconditionally; the object needs a
    /// Renderer.
    /// </summary>
    public void SetLayerForObject(string objectName, string layerName, int layerPos) {
        if (string.IsNullOrEmpty(objectName)) {
            return;
        }
        GameObject protag = GameObjectFind(objectName);
        if(protag != null)  {
            if(!string.IsNullOrEmpty(layerName)) {
                protag.GetComponent<Renderer>().sortingLayerName = layerName;
            }
            if(layerPos != 0) {
                protag.GetComponent<Renderer>().sortingOrder = layerPos;
            }
            ObjectInteractive oi = protag.GetComponent<ObjectInteractive>();
            if(oi) {
                oi.SortingLayerOrder = layerPos;
                oi.SortingLayerName = layerName;
            }
        }
    }

    /// <summary>
    /// Sets renderer order and mirrors it into ObjectInteractive; the object must be non-null with
    /// a Renderer. The ByName variant skips unknown names.
    /// </summary>
    public void SetSortingLayerOrder(int slOrder, GameObject theObject) {
        theObject.GetComponent<Renderer>().sortingOrder = slOrder;
        ObjectInteractive oi = theObject.GetComponent<ObjectInteractive>();
        if(oi) {
            oi.SortingLayerOrder = slOrder;
        }
    }
    public void SetSortingLayerOrderByName(int slOrder, string theObjectsName) {
        GameObject theGO = GameObjectFind(theObjectsName);
        if(theGO) {
            SetSortingLayerOrder(slOrder,theGO);
        }
    }

    /// <summary>
    /// Same pattern for the sorting layer name.
    /// </summary>
    public void SetSortingLayerName(string sortingLayerName, GameObject theObject) {
        theObject.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        ObjectInteractive oi = theObject.GetComponent<ObjectInteractive>();
        if(oi) {
            oi.SortingLayerName = sortingLayerName;
        }
    }
    public void SetSortingLayerNameByName(string sortingLayerName, string theObjectsName) {
        GameObject theGO = GameObjectFind(theObjectsName);
        if(theGO) {
            SetSortingLayerName(sortingLayerName,theGO);
        }
    }
    /// <summary>
    /// Forwards to theBgEvents' BlockQueueUnsuspend and UnblockQueueUnsuspend.
    /// </summary>
    public void BlockAnimationQueueUnsuspend() {
        theBgEvents.BlockQueueUnsuspend();
    }
    public void UnblockAnimationQueueUnsuspend() {
        theBgEvents.UnblockQueueUnsuspend();
    }
    /// <summary>
    /// Clip timing goes through theAniLength, the same source the queued steps use for their hold
    /// times.
    /// </summary>
    public void SetFrameRateOfAnimationClipType(string theName, float fr) {
        theAniLength.SetFrameRateOfAnimationClipType(theName, fr);
    }

    public float GetFrameRateOfAnimationClip(string theName) {
        return theAniLength.GetFramerateOfClip(theName);
    }
    
    public float GetDurationOfAnimation(string aniName) {
        return theAniLength.GetLengthOfAnimation(aniName);
    }
    /// <summary>
    /// Sound helpers fall back to the EffectsPlayer on persist's GameObject when soundFX is unset.
    /// </summary>
    public void DoSound(string soundName, string source) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        soundFX.DoSoundEffect(soundName, source);
    }

    public void StopSound(string source) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        soundFX.StopAudio(source);
    }
    public void DoSound(string soundName) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        soundFX.DoSoundEffect(soundName);
    }
    public void ActivateSoundLoop(string soundSource) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        soundFX.ActivateSoundLoop(soundSource);
    }
    public void DeactivateSoundLoop(string soundSource) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        soundFX.DeactivateSoundLoop(soundSource);
    }
    /// <summary>
    /// Overload chain for queued sound effects; all end in the four-argument version with an empty
    /// source.
    /// </summary>
    public void QueueDoSoundEffect(string sn) {
        QueueDoSoundEffect(sn, false);
    }

    public void QueueDoSoundEffect(string sn, string source) {
        QueueDoSoundEffect(sn, false, source);
    }

    /// <summary>
    /// With withInteract the sound sits between a half interact and an idle step and holds half the
    /// interact clip; otherwise waitForSound holds for the effect's length. An empty source is left
    /// unset.
    /// </summary>
    public void QueueDoSoundEffect(string sn, bool waitForSound, bool withInteract, string source) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        if (withInteract) {
            QueueHalflongInteractAnimation ();
        }
        AnimationStep doIt = new AnimationStep();
        doIt.SetSoundEffect(sn);
        doIt.SetEffectsPlayer(soundFX);
        if (!source.Equals(string.Empty)) {
            doIt.SetSoundSource(source);
        }
        if (withInteract) {
            doIt.SetTimeAfterStart(theAniLength.GetLengthOfAnimation(InteractString) / 2);
        } else if(waitForSound) {
            doIt.SetTimeAfterStart(soundFX.GetEffectsLength(sn));
        }
        theBgEvents.AddToAfterMovementAnimationQueue(doIt);
        if (withInteract) {
            QueueIdleAnimation ();
        }
    }

    /// <summary>
    /// Queues a sound from the audio folder with false as the third argument.
    /// </summary>
    public void QueuePlaySoundFromAudioFolder(string sn) {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        AnimationStep pap = new AnimationStep();
        pap.PlaySound(soundFX,sn,false);
        theBgEvents.AddToAfterMovementAnimationQueue(pap);
    }
    /// <summary>
    /// Random.Range with ints excludes the maximum, so booCount is 7, 8 or 9 and the file name ends
    /// in that digit.
    /// </summary>
    public void PlayBooFromAudioFolder() {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        int booCount = UnityEngine.Random.Range(7,10);
        if(booCount == 10) {
            booCount = 9;
        }
        string fileNo = "Crod458"+booCount.ToString();
        soundFX.PlaySound(fileNo);
    }
    /// <summary>
    /// Range(5, 7) gives 5 or 6; played with "Bystanders" as source.
    /// </summary>
    public void PlayYeahFromAudioFolder() {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        int booCount = UnityEngine.Random.Range(5,7);
        if(booCount == 7) {
            booCount = 6;
        }
        string fileNo = "Crod458"+booCount.ToString();
        soundFX.PlayTheSound(fileNo, "Bystanders");
    }
    public void PlaySoundFromAudioFolderWithSource(string id, string source) {
        soundFX.PlayTheSound(id, source);
    }
    /// <summary>
    /// Plays one fixed file from the audio folder with "Bystanders" as source.
    /// </summary>
    public void PlayHabernaraFromAudioFolder() {
        if (soundFX == null) {
            soundFX = persist.GetComponent<EffectsPlayer>();
        }
        string fileNo = "Crod4584";
        soundFX.PlayTheSound(fileNo, "Bystanders");
    }
    public void QueueDoSoundEffect(string sn, bool waitForSound, bool withInteract) {
        QueueDoSoundEffect(sn, waitForSound, withInteract, string.Empty);
    }

    public void QueueDoSoundEffect(string sn, bool waitForSound) {
        QueueDoSoundEffect(sn, waitForSound, false);
    }

    public void QueueDoSoundEffect(string sn, bool waitForSound, string source) {
        QueueDoSoundEffect(sn, waitForSound, false, source);
    }
    /// <summary>
    /// Starts the interact state on "Bottle", if present.
    /// </summary>
    public void BottleAppear() {
        GameObject theBottle = GameObjectFind("Bottle");
        if (theBottle != null) {
            AnimationPicker theAP = theBottle.GetComponent <AnimationPicker>();
            if (theAP != null) {
                theAP.ChangeAnimationState(InteractString);
            }
        }
        
    }
    
    /// <summary>
    /// Plays the catch state and schedules WhiskeyIdle 0.05 seconds before the "WhiskeyCatch" clip
    /// ends; the sound plays even if the object is missing.
    /// </summary>
    public void WhiskeyCatch() {
        GameObject whiskey = GameObjectFind("Whiskey");
        if (whiskey != null) {
            AnimationPicker theAP = whiskey.GetComponent <AnimationPicker>();
            if (theAP != null) {
                theAP.ChangeAnimationState("ModifiedInteract");
                Invoke("WhiskeyIdle",GetDurationOfAnimation("WhiskeyCatch") - 0.05f);
            }
        }
        DoSound("bottle_catch");
    }
    void WhiskeyIdle() {
        GameObject whiskey = GameObjectFind("Whiskey");
        if (whiskey != null) {
            AnimationPicker theAP = whiskey.GetComponent <AnimationPicker>();
            if (theAP != null) {
                theAP.ChangeAnimationState(IdleString);
            }
        }
    }
    /// <summary>
    /// Blocks touch and stops any display now, then queues a block, a wait, and the named
    /// character's interact held for twice the "ThumbsUp" clip with idle before and after; sets the
    /// cutscene setting to 3 and queues level 29 with 2 seconds added.
    /// </summary>
    public void ThumbsUp() {
        BlockTouchEvents();
        theGui.StopDisplayOfAnything();
        QueueBlockTouchEvent();
        QueueWait(0.8f);
        QueueAnimationWithNameForObject(InteractString, GameObjectFind("Nethers"),true, true,2 * theAniLength.GetLengthOfAnimation("ThumbsUp"));
        SetValueForSetting("cutscene", 3);
        QueueLevelLoad(29, 2f);
    }

    /// <summary>
    /// Queues a call of the named method on the given ObjectInteractive; the InQueue variant adds
    /// it to the supplied queue instead.
    /// </summary>
    public void QueueInvokeInObjectsFunction(string functionName, ObjectInteractive thisOI) {
        AnimationStep inv = new AnimationStep(functionName, thisOI);
        theBgEvents.AddToAfterMovementAnimationQueue(inv);
    }

    public void QueueInvokeInObjectsFunctionInQueue(string functionName, ObjectInteractive thisOI, GeneralGameQueue theQueue) {
        AnimationStep inv = new AnimationStep(functionName, thisOI);
        theQueue.AddToQueue (inv);
    }
    /// <summary>
    /// Sets an Animator trigger by its hashed name; missing object or Animator does nothing.
    /// </summary>
    public void TriggerAnimation(string objectName, string triggerName) {
        GameObject go = GameObjectFind(objectName);
        if (go != null) {
            Animator theAni = go.GetComponent <Animator>();
            if (theAni != null) {
                theAni.SetTrigger (Animator.StringToHash(triggerName));
            }
        }
    }
    /// <summary>
    /// Queued overlay display; ShowOverlay loads and shows it at once from Resources.
    /// </summary>
    public void QueueShowOverlay(string overlayName) {
        AnimationStep theAni = new AnimationStep();
        theAni.SetOverlay(overlayName);
        theBgEvents.AddToAfterMovementAnimationQueue(theAni);
    }

    public void ShowOverlay(string overlayName) {
        NCGUI.LoadAndShowOverlayFromResources(overlayName, null);
    }
    /// <summary>
    /// Scene hooks that play one named animation on one object.
    /// </summary>
    public void TreePushFail() {
        DoAnimationForObject(InteractString, "Path");
    }
    public void TreePushSucceed() {
        DoAnimationForObject("Appear","Path");
    }
    
    //Significant events
    public void NellyAppear() {
        BeamObjectToPositionWithSize(ProtagonistName,new Vector3(8.57f,-2.9f,22f),0.85f);
        MakeVisible(ProtagonistName);
    }
    public void MonoZap() {
        DoAnimationForObject(InteractString, "Zap");
    }
    public void NellyHalo() {
        DoAnimationForObject(InteractString,"NellyHalo");
    }
    
    /// <summary>
    /// Shows the named object and plays a wood sound.
    /// </summary>
    public void AmputationAppear() {
        MakeVisible("Amputation");
        DoSound("peck_wood_2");
    }
    public void HideWinch() {
        MakeInvisible("Crate_door",true);
        MakeInvisible("Crate",true);
    }
    /// <summary>
    /// Moves the named character over 8 seconds and switches it to a static animation when the move
    /// ends.
    /// </summary>
    public void MoveSebastian() {
        MoveObjectToPosition(SebastianName,new Vector3(-12.95f,0.15f,21f),8f);
        Invoke ("SebastianStatic",8f);
    }
    void SebastianStatic() {
        ChangeAnimationOfObject("SecondModifiedIdle",SebastianName,false);
    }
    /// <summary>
    /// Makes an object the active inventory item and sets the cursor to it without it being
    /// collected.
    /// </summary>
    public void ActivateSebastian() {
        persist.SetActiveInventory (SebastianName);
        theGui.SetCursorWithObjectName(SebastianName, false);
    }
    public void ActivateStool() {
        persist.SetActiveInventory ("Stool");
        theGui.SetCursorWithObjectName("Stool", false);
    }
    /// <summary>
    /// Saves the camera position, then queues a 2 second move to the fixed point; touch is blocked
    /// now and unblocked by the queue.
    /// </summary>
    public void MoveCameraToHelmetAndBack() {
        BlockTouchEvents();
        currentCamera = Camera.main.transform.position;
        QueueMoveCamera(new Vector3(1.65f,1.16f,2),2);
        QueueUnblockTouchEvent();
    }
    /// <summary>
    /// Queues the return to the saved camera position over 2 seconds.
    /// </summary>
    public void HelmetAndBack() {
        BlockTouchEvents();
        QueueMoveCamera(currentCamera,2);
        QueueUnblockTouchEvent();
    }

    public void MoveCameraToHelmet(float secs) {
        QueueMoveCamera(new Vector3(1.65f,1.16f,2), secs);
    }
    
    /// <summary>
    /// Forwards to the background's AmpBG; FindBackgroundObject must find a background here.
    /// </summary>
    public void OpponentTakeObject() {
        AmpBG theBG = FindBackgroundObject().GetComponent <AmpBG>();
        if (theBG != null) {
            theBG.AttachCurrentObjectToOpponentsTweezer();
        }
    }
    public void OpponentSaveObject() {
        AmpBG theBG = FindBackgroundObject().GetComponent <AmpBG>();
        if (theBG != null) {
            theBG.OpponentSaveCurrentObject();
        }
    }
    public void OpponentDropObject() {
        AmpBG theBG = FindBackgroundObject().GetComponent <AmpBG>();
        if (theBG != null) {
            theBG.OpponentDropCurrentObject();
        }
    }
    /// <summary>
    /// Ring animation and bell sound; RingBellSound uses soundFX directly with no fallback.
    /// </summary>
    public void RingBell() {
        ChangeAnimationOfObject(InteractString,"Bell",false);
    }
    public void RingBellSound() {
        soundFX.DoSoundEffect("bell","Bell");
    }
    
    /// <summary>
    /// Shows the debris, places the named character at once at size 0.7 (time 0), plays both
    /// animations and shows it.
    /// </summary>
    public void EscapeBaron() {
        MakeVisible("Debris");
        MoveObjectToPosition("Baron",new Vector3(-5.15f,-3.68f,21.5f),0f,0.7f);
        ChangeAnimationOfObject(InteractString,"Debris",false);
        ChangeAnimationOfObject("SMAlt2","Baron",false);
        MakeVisible("Baron");
    }

    /// <summary>
    /// Sets the tag when both names are non-empty and the object exists.
    /// </summary>
    public void ChangeTagOfObject(string objectName, string tagName) {
        if(!string.IsNullOrEmpty(objectName) && !string.IsNullOrEmpty(tagName)) {
            GameObject go = GameObjectFind(objectName);
            if(go) {
                go.tag = tagName;
            }
        }
    }
    /// <summary>
    /// Each call drops the next unfallen stalactite: the first sets its flag, animates, slides the
    /// falling piece 6.9 units down over 0.3 s and calls Stalag0Dropped after 0.301 s; the second
    /// does the same for the second piece with a sound and Stalag1Dropped. Flags make later calls
    /// do nothing.
    /// </summary>
    public void DropStalag1() {
        if(!GetFlag("droppedFirstStalag")) {
            SetFlag("droppedFirstStalag", true);
            ChangeAnimationOfObject(InteractString, "RioS0", false);
            GameObject go = GameObjectFind("stalac_0_fall");
            if(go) {
                MoveObject fallMO = go.GetComponent<MoveObject>();
                if(fallMO) {
                    fallMO.SetRelativeTargetPosition(new Vector3(0f,-6.9f,0f),0.3f);
                    fallMO.MakeInvisible(false);
                    fallMO.Unsuspend();
                }
            }
            SetFlag("droppedFirstStalag", true);
            Invoke("Stalag0Dropped", 0.301f);
        } else if (!GetFlag("droppedSecondStalag")) {
            SetFlag("droppedSecondStalag", true);
            ChangeAnimationOfObject(InteractString, "RioS1", false);
            GameObject go = GameObjectFind("stalac_1_fall");
            if(go) {
                MoveObject fallMO = go.GetComponent<MoveObject>();
                if(fallMO) {
                    fallMO.SetRelativeTargetPosition(new Vector3(0f,-6.9f,0f),0.3f);
                    fallMO.MakeInvisible(false);
                    fallMO.Unsuspend();
                }
            }
            DoSound("stalac_fall");
            Invoke("Stalag1Dropped", 0.301f);
        }
    }
    /// <summary>
    /// Third stalactite: same pattern with a 7.8 unit drop and Stalag2Dropped after 0.3 seconds.
    /// </summary>
    public void DropStalag2() {
        if (!GetFlag("droppedThirdStalag")) {
            SetFlag("droppedThirdStalag", true);
            ChangeAnimationOfObject(InteractString, "RioS2", false);
            GameObject go = GameObjectFind("stalac_2_fall");
            if(go) {
                MoveObject fallMO = go.GetComponent<MoveObject>();
                if(fallMO) {
                    fallMO.SetRelativeTargetPosition(new Vector3(0f,-7.8f,0f),0.3f);
                    fallMO.MakeInvisible(false);
                    fallMO.Unsuspend();
                }
            }
            DoSound("stalac_fall");
            Invoke("Stalag2Dropped",0.3f);
        }
    }
    /// <summary>
    /// Fourth stalactite: 6.4 unit drop of "stalac_3_fall_old" and Stalag3Dropped after 0.301
    /// seconds.
    /// </summary>
    public void DropStalag3() {
        if (!GetFlag("droppedFourthStalag")) {
            SetFlag("droppedFourthStalag", true);
            ChangeAnimationOfObject(InteractString, "RioS3", false);
            GameObject go = GameObjectFind("stalac_3_fall_old");
            if(go) {
                MoveObject fallMO = go.GetComponent<MoveObject>();
                if(fallMO) {
                    fallMO.SetRelativeTargetPosition(new Vector3(0f,-6.4f,0f),0.3f);
                    fallMO.MakeInvisible(false);
                    fallMO.Unsuspend();
                }
            }
            DoSound("stalac_fall");
            Invoke("Stalag3Dropped", 0.301f);
        }
    }
    /// <summary>
    /// Alternative fourth drop that plays the fall as an animation, enables the fallen piece's
    /// collider and resets the cursor, guarded by the same flag as DropStalag3.
    /// </summary>
    public void DropStalag3_2() {
        if (!GetFlag("droppedFourthStalag")) {
            SetFlag("droppedFourthStalag", true);
            ChangeAnimationOfObject(InteractString, "RioS3", false);
            DoSound("stalac_fall");
            ChangeAnimationOfObject(InteractString, "stalac_3_fall", false);
            GameObject go = GameObjectFind("stalacFallen");
            if(go) {
                Collider coll = go.GetComponent<Collider>();
                if(coll) {
                    coll.enabled = true;
                }
            }
            if(theGui) {
                theGui.ChangeToRegularCursor();
            }
        }
    }
    
    /// <summary>
    /// Swaps the falling piece for its plug and disables the original's collider; no vent is
    /// counted here.
    /// </summary>
    private void Stalag0Dropped() {
        MakeVisible("stalac0plug");
        MakeInvisible("stalac_0_fall", true);
        DisableCollider("stalac0");
    }
    
    /// <summary>
    /// Same vent bookkeeping as Stalag3Dropped, for the left vent (flag vent0filled) and the
    /// "stalac1" pieces.
    /// </summary>
    private void Stalag1Dropped() {
        int filledVents = 1;
        MakeVisible("stalac1plug");
        MakeInvisible("stalac_1_fall", true);
        DisableCollider("stalac1");
        DoSound("stalac_impact");
        ChangeAnimationOfObject(InteractString, "VentLeft", false);
        SetFlag("vent0filled", true);
        if (!GetFlag("vent1filled")) {
            ChangeAnimationOfObject("Alt1", "VentMiddle", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent2filled")) {
            ChangeAnimationOfObject("Alt1", "VentRight1", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent3filled")) {
            ChangeAnimationOfObject("Alt1", "VentRight2", false);
        } else {
            filledVents++;
        }
        if (filledVents == 1) {
            ChangeAnimationOfObject("ModifiedInteract", "Bridge", false);
            ActivateMeltingSounds();
        } else if (filledVents == 2) {
            ChangeAnimationOfObject("SecondModifiedInteract", "Bridge", false);
        } else if (filledVents == 3) {
            GameObject bg = FindBackgroundObject();
            if(bg) {
                VolcanoCraterBG vcBG = bg.GetComponent<VolcanoCraterBG>();
                if(vcBG) {
                    vcBG.WinMinigame();
                }
            }
        }
    }

    
    /// <summary>
    /// Same vent bookkeeping for the flag vent2filled and the "stalac2" pieces.
    /// </summary>
    private void Stalag2Dropped() {
        int filledVents = 1;
        MakeVisible("stalac2plug");
        MakeInvisible("stalac_2_fall", true);
        DisableCollider("stalac2");
        DoSound("stalac_impact");
        ChangeAnimationOfObject(InteractString, "VentRight1", false);
        SetFlag("vent2filled", true);
        if (!GetFlag("vent1filled")) {
            ChangeAnimationOfObject("Alt1", "VentMiddle", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent0filled")) {
            ChangeAnimationOfObject("Alt1", "VentLeft", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent3filled")) {
            ChangeAnimationOfObject("Alt1", "VentRight2", false);
        } else {
            filledVents++;
        }
        if (filledVents == 1) {
            ChangeAnimationOfObject("ModifiedInteract", "Bridge", false);
            ActivateMeltingSounds();
        } else if (filledVents == 2) {
            ChangeAnimationOfObject("SecondModifiedInteract", "Bridge", false);
        } else if (filledVents == 3) {
            GameObject bg = FindBackgroundObject();
            if(bg) {
                VolcanoCraterBG vcBG = bg.GetComponent<VolcanoCraterBG>();
                if(vcBG) {
                    vcBG.WinMinigame();
                }
            }
        }
        
    }
    
    /// <summary>
    /// Vent bookkeeping, shared by the three Dropped handlers: mark this vent, then count it plus
    /// each of the three vents it checks that are already filled, animating the unfilled ones.
    /// Count 1 starts the bridge melt and its sound loop, 2 plays the second bridge stage, 3 wins
    /// the minigame; e.g. this vent plus vent0 gives 2.
    /// </summary>
    private void Stalag3Dropped() {
        int filledVents = 1;
        MakeVisible("stalac3plug");
        MakeInvisible("stalac_3_fall", true);
        DisableCollider("stalac3");
        DoSound("stalac_impact");
        ChangeAnimationOfObject(InteractString, "VentRight2", false);
        SetFlag("vent3filled", true);
        if (!GetFlag("vent1filled")) {
            ChangeAnimationOfObject("Alt1", "VentMiddle", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent2filled")) {
            ChangeAnimationOfObject("Alt1", "VentRight1", false);
        } else {
            filledVents++;
        }
        if (!GetFlag("vent0filled")) {
            ChangeAnimationOfObject("Alt1", "VentLeft", false);
        } else {
            filledVents++;
        }
        if (filledVents == 1) {
            ChangeAnimationOfObject("ModifiedInteract", "Bridge", false);
            ActivateMeltingSounds();
        } else if (filledVents == 2) {
            ChangeAnimationOfObject("SecondModifiedInteract", "Bridge", false);
        } else if (filledVents == 3) {
            GameObject bg = FindBackgroundObject();
            if(bg) {
                VolcanoCraterBG vcBG = bg.GetComponent<VolcanoCraterBG>();
                if(vcBG) {
                    vcBG.WinMinigame();
                }
            }
        }
    }

    /// <summary>
    /// Turns on the sound loop with source "Bridge".
    /// </summary>
    public void ActivateMeltingSounds() {
        ActivateSoundLoop("Bridge");
    }
    /// <summary>
    /// Empty target for animation events; it does nothing.
    /// </summary>
    public void CalledByAnimation() {
    }

    public void CloseCrate() {
        ChangeAnimationOfObject("Talk","Crate",false);
    }
    /// <summary>
    /// Puts "Roof" on the "BehindNelly" layer at order 40; RackhamUnRoof sets order 20.
    /// </summary>
    public void RackhamRoof() {
        SetLayerForObject("Roof","BehindNelly",40);
    }
    public void RackhamUnRoof() {
        SetLayerForObject("Roof","BehindNelly",20);
    }
    /// <summary>
    /// Stores a new bubble and tail offset on the character's ObjectInteractive; for names
    /// containing "nelly" it also sets theGui.nellySR to null.
    /// </summary>
    public void ChangeOffsetOfSpeechbubble(Vector2 offset, string character, float nippleOffset) {
        if(string.IsNullOrEmpty(character)) {
            return;
        }
        GameObject gc = GameObjectFind(character);
        if(gc) {
            ObjectInteractive oi = gc.GetComponent<ObjectInteractive>();
            if(oi) {
                oi.OffsetForSpeechBubble = offset;
                oi.OffsetNippleBy = nippleOffset;
            }
        }
        if(character.IndexOf("nelly",StringComparison.OrdinalIgnoreCase) >= 0) {
            theGui.nellySR = null;
        }
    }
    /// <summary>
    /// Queues the first appearance of "Gannet" once; the flag stops repeats.
    /// </summary>
    public void CallGannet() {
        if(!GetFlag("gannetHere")) {
            SetFlag("gannetHere",true);
            QueueMakeVisibleByName("Gannet");
            QueueAnimationWithNameForObjectName(InteractString,"Gannet");
        }
    }

    public void CommodorePoint() {
        DoAnimationForObject(InteractString,"Commodore");
    }

    /// <summary>
    /// Queued updates of bci's position cache and protagonist size, so they apply in order after
    /// queued moves.
    /// </summary>
    public void QueueSetBackgroundPositionValues(Vector3 value) {
        AnimationStep a = new AnimationStep();
        a.SetBGPositionValues(value);
        theBgEvents.AddToAfterMovementAnimationQueue(a);
    }
    public void QueueSetBackgroundSizeValue(float value) {
        AnimationStep a = new AnimationStep();
        a.SetBGSizeValue(value);
        theBgEvents.AddToAfterMovementAnimationQueue(a);
    }
    /// <summary>
    /// Writes the position both to bci's PositionCache and to its currentPositions entry for
    /// ProtagonistName.
    /// </summary>
    public void SetBackgroundPositionValues(Vector3 value) {
        if(!bci) {
            GameObject tgo = FindBackgroundObject();
            if(tgo) {
                bci = tgo.GetComponent<BackgroundClassInteractive>(); 
            }
        }
        if(bci) {
            bci.PositionCache = value;
            bci.currentPositions[ProtagonistName] = value;
        }
    }
    public void SetBackgroundSizeValue(float value) {
        if(!bci) {
            GameObject tgo = FindBackgroundObject();
            if(tgo) {
                bci = tgo.GetComponent<BackgroundClassInteractive>(); 
            }
        }
        if(bci) {
            bci.SetNellySize(value);
        }
    }
    /// <summary>
    /// Queues the first animation, a pause (additionalDelay, or 0.05 when not positive), then the
    /// second.
    /// </summary>
    public void QueueDoSynchronizedAnims(string firstObj, string secondObj,
                                         string firstAnimName, string secondAnimName, 
                                         float additionalDelay) {
        QueueAnimationWithNameForObjectName(firstAnimName,firstObj);
        if(additionalDelay > 0) {
            QueueWait(additionalDelay);
        } else {
            QueueWait(0.05f);
        }
        QueueAnimationWithNameForObjectName(secondAnimName,secondObj);
    }
    /// <summary>
    /// Scripted hand-over: walk to startPosNelly (not queued), face one way, play both actors'
    /// animations, wait 1.5 s, step back when the end point differs by more than 0.1 in x or y,
    /// then face the final direction.
    /// </summary>
    public void QueueGeneralGive(
        string firstActor, string secondActor,
        string firstActorsAnimation,string secondActorsAnimation,
        float delayBetweenAnimations,
        Vector3 startPosNelly, 
        Vector3 endPosNelly, float endSizeNelly, //for endpos use same values as startpos if nelly doesn't move
        string directionDuringTransaction, 
        string directionAfterwards)
    {
        MoveNellyToPosition(startPosNelly);
        QueueAnimationForProtagonist(directionDuringTransaction);
        QueueDoSynchronizedAnims(firstActor,secondActor,
                                 firstActorsAnimation,secondActorsAnimation,delayBetweenAnimations);
        QueueWait(1.5f);
        if (Math.Abs(endPosNelly.x  - startPosNelly.x) > 0.1f || 
                Math.Abs(endPosNelly.y - startPosNelly.y) > 0.1f) {
            QueueDoStepBackwardsToPositionWithSize(endPosNelly,endSizeNelly,0.5f);

        }
        QueueAnimationForProtagonist(directionAfterwards);
    }
    /// <summary>
    /// Queues a backwards-step animation, a timed move and size change, then updates bci's stored
    /// position and size; z values strictly between 20.99 and 22 become 21.99.
    /// </summary>
    public void QueueDoStepBackwardsToPositionWithSize(Vector3 pos, float size,float duration = 0.5f) {

        QueueAnimationForProtagonist("MAlt2");
        if (pos.z > 20.99f && pos.z < 22) {
            pos.z = 21.99f;
        }
        QueueMoveObjectToPosition(ProtagonistName,pos,duration,size);
        QueueSetBackgroundPositionValues(pos);
        QueueSetBackgroundSizeValue(size);
    }
    /// <summary>
    /// Same exit sequence as the end of BecomeGroupie with a shorter wait; the flag is set now, not
    /// queued.
    /// </summary>
    public void NancyDisappear() {
        QueueAnimationWithNameForObjectName("SecondModifiedTalk","Nancy");
        QueueWait(1.4f);
        QueueMakeVisibleByName("Nancy_exit_behind");
        QueueMakeInvisibleByName("Nancy");
        QueueAnimationWithNameForObjectName(InteractString, "Nancy_exit_behind");
        QueueAnimationWithNameForObjectName(InteractString, "Nancy_exit_infront");
        QueueWait(0.2f);
        QueueMakeInvisibleByName("Nancy");
        SetFlag("nancyGroupie",true);
    }
    /// <summary>
    /// Sets "Crate" to sorting order 15; "Crate" must exist with a Renderer.
    /// </summary>
    public void ChangeBoxSortingLayer() {
        SetSortingLayerOrder(15,GameObjectFind("Crate"));
    }
    /// <summary>
    /// Empty; the vector is not used.
    /// </summary>
    public void DrawRay(Vector3 newVector) {
    }

    /// <summary>
    /// Plays the gavel clip from Resources once on the object's AudioSource, if the clip loads.
    /// </summary>
    public void GroatBangHammer() {
        GameObject go = GameObjectFind("Groat");
        if(go) {
            AudioSource ass = go.GetComponent<AudioSource>();
            AudioClip acBA = 
                (AudioClip)Resources.Load("AudioEffects/gavel");
            if (acBA != null) {
                ass.PlayOneShot(acBA);
            }

        }
    }

    /// <summary>
    /// Fixed hand-overs built on QueueGeneralGive; ones that give an item also queue the collect.
    /// </summary>
    public void ExchangeCandles() {
        QueueGeneralGive(ProtagonistName, "Nethers",
                         InteractString,InteractString,
                         0.25f,
                         new Vector3(-5.554548f,-3.532072f,21.99f),
                         new Vector3(-5.554548f,-3.532072f,21.99f),0.75f,
                         "LeftDownward",
                         "LeftDownward");
    }

    public void GiveWordList() {
        QueueGeneralGive("Periwig",ProtagonistName,
                         InteractString,InteractString,
                         0.95f,
                         new Vector3(-5.49f,-4.62f,21.99f),
                         new Vector3(-3.977508f,-4.569199f,21.99f),0.85f,
                         "LeftUpward",
                         "LeftUpward");
        CollectToInventory("Word List");
    }
    public void GiveChartToNelly() {
        QueueGeneralGive("Confusion",ProtagonistName,
                         InteractString,InteractString,
                         0.45f,
                         new Vector3(7.9f,-3.88f,21.99f),
                         new Vector3(7.9f,-3.88f,21.99f),0.85f,
                         "LeftDownward",
                         "LeftDownward");
        CollectToInventory("Astrology Chart");
        QueueSetFlag("nellyHasChart",true);
    }
    public void ShowMovieInJunkShop() {
        DuckToSilence();
        string systemLang = PersistentScript.GetStaticSystemLanguage();
        if(systemLang.Equals("ES")) {
            theGui.ShowVideo("flickerES");
        } else {
            theGui.ShowVideo("flicker");
        }
    }
    public void FatGive() {
        QueueWait(0.2f);
        QueueAnimationWithNameForObjectName("DisplaySpecialItem","Fat");
        QueueWait(1f);
        QueueDoSoundEffect("anders_eat_2");
        QueueWait(0.8f);
        QueueAnimationForProtagonist("RightDownward");
    }
    /// <summary>
    /// The start position matches where the protagonist already stands, per the inline note.
    /// </summary>
    public void GiveWill() {
        QueueAnimationWithNameForObjectName(IdleString,"Hook");
        QueueWait(0.5f);
        QueueGeneralGive("Hook",ProtagonistName,
                         "SecondModifiedInteract",InteractString,
                         1.15f,
                         new Vector3(14.86744f,-4.427454f,21.5f), //startpos=nellysPos
                         new Vector3(14.15873f,-5.04956f,21.5f),
                         0.697f,
                         "RightUpward",
                         "RightUpward");
        CollectToInventory("Will");
    }
    /// <summary>
    /// Queued stepped hand-over with touch blocked; the walk itself is not queued.
    /// </summary>
    public void LowmanGive() {
        QueueBlockTouchEvent();
        MoveNellyToPosition(new Vector3(5.2f,-5.45f,21f));
        QueueAnimationForProtagonist("RightDownward");
        QueueWait(0.1f);
        QueueAnimationForProtagonist("LongInteract");
        QueueWait(1.5f);
        QueueAnimationForProtagonist("LongInteractEnd");
        QueueWait(0.3f);
        QueueDoStepBackwardsToPositionWithSize(new Vector3(4.16f,-5.44f,21f),1.09f,0.2f);
        QueueWait(0.1f);
        QueueUnblockTouchEvent();
    }
    /// <summary>
    /// Sets one visibility flag on the grabber's ClawControllerScript; non-zero onOff means visible
    /// and unknown names change nothing.
    /// </summary>
    public void TOLMinigameObject(string whichObject, int onOff) {
        bool setting;
        if (onOff != 0) {
            setting = true;
        } else {
            setting = false;
        }
        ClawControllerScript CCS = GameObjectFind("Grabber").GetComponent<ClawControllerScript>();
        switch(whichObject) {
            case "Mono":
                CCS.monoVisible = setting;
                break;
            case "Baron":
                CCS.baronVisible = setting;
                break;
            case "Ship":
                CCS.shipVisible = setting;
                break;
            case "Lep":
                CCS.lepVisible = setting;
                break;
            case "Coot":
                CCS.cootVisible = setting;
                break;
            case "Bottle":
                CCS.bottleVisible = setting;
                break;
            default: break;
        }
    }
    
    /// <summary>
    /// Tells the "Activate" object's ClawActivateScript to take the item.
    /// </summary>
    public void grabberGrab() {
        ClawActivateScript CAS = GameObjectFind("Activate").GetComponent<ClawActivateScript>();
        CAS.grabberTakeItem();
    }
    /// <summary>
    /// Shows both geyser halves, moves "NewScroll" in front of the protagonist, plays both halves
    /// and hides the shadow and the static geyser.
    /// </summary>
    public void MoveGeyser() {
        MakeVisible("gesyer_fore_nelly");
        MakeVisible("gesyer_behind_nelly");
        SetSortingLayerNameByName("InFrontOfNelly","NewScroll");
        DoAnimationForObject(InteractString,"gesyer_fore_nelly");
        DoAnimationForObject(InteractString,"gesyer_behind_nelly");
        MakeInvisible("NellysShadow", true);
        MakeInvisible("Geyser", true);
    }

    /// <summary>
    /// Fades the shadow, moves "Ramp" in front of the protagonist and walks the protagonist 2 units
    /// right over 1.5 seconds.
    /// </summary>
    private void WalkThroughCurtain() {
        FadeOutNellysShadow();
        GameObject doorway = GameObjectFind("Ramp");
        if(doorway) {
            ObjectInteractive oiDW = doorway.GetComponent<ObjectInteractive>();
            if(oiDW) {
                oiDW.SetSortingLayerName("InFrontOfNelly");
            }
        }
        AnimationPicker ap = GetNellyPicker();
        MoveObject nelliMo = GetNellyMover();
        ap.ChangeAnimationState("Walk");
        nelliMo.SetRelativeTargetPosition(new Vector3(2f,0f,0f),1.5f);
        nelliMo.Unsuspend();
    }
    public void ActivateSubtitles() {
        theGui.ActivateSubtitles();
    }
    public void DeactivateSubtitles() {
        theGui.DeactivateSubtitles();
    }
    /// <summary>
    /// Starts the wing flap loop; on level 17 it also moves the character to sorting order 11, and
    /// LandSebastian sets order 50 there.
    /// </summary>
    public void DoSebastianFlapSounds() {
        GameObject ss2 = GameObjectFind("SebContainer");
        if(ss2) {
            TheSebastianScript tss = ss2.GetComponent<TheSebastianScript>();
            if(tss) {
                tss.flapNow = true;
            }
        }
        if(PersistentScript.GetLoadedLevel() == 17) {
            GameObject sss = GameObjectFind(SebastianName);
            if (sss) {
            sss.GetComponent<Renderer>().sortingOrder = 11;
            }

        }
    }
    public void StopSebastianFlapSounds() {
        GameObject ss2 = GameObjectFind("SebContainer");
        if(ss2) {
            TheSebastianScript tss = ss2.GetComponent<TheSebastianScript>();
            if(tss) {
                tss.flapNow = false;
            }
        }
    }
    public void LandSebastian() {
        if(PersistentScript.GetLoadedLevel() == 17) {
            GameObject sss = GameObjectFind(SebastianName);
            if (sss) {
                sss.GetComponent<Renderer>().sortingOrder = 50;
            }
        }
    }
    /// <summary>
    /// Plop and door sounds, direct or queued.
    /// </summary>
    public void PlopSound() {
        DoSound("takeObjectPlopSound");
    }
    public void QueuePlop() {
        QueueDoSoundEffect("takeObjectPlopSound");
    }
    public void DoDoorSound() {
        DoSound("door_open");
    }
    
    public void QueueDoDoorSound() {
        QueueDoSoundEffect("door_open");
    }
    
    public void DoBiscuitSong() {
        QueueInvokeInFunctionCalls("DuckToSilence");
        QueueBlockTouchEvent();
        QueueWait(0.2f);
        EffectsPlayer ep = persist.GetComponent<EffectsPlayer> ();
        float songLength = 53;
        string soundName = "sugarbiscuit";
        if(persist.GetTheAudioLanguage().Equals("DE")) {
            soundName = "sugarbiscuitDE";
        }
        if(ep) {
            songLength = ep.GetEffectsLength(soundName);
        }
        QueueDoSoundEffect(soundName,"nelly_enter_geyser");
        QueueInvokeInFunctionCalls("SBSubtitles");
        QueueWait(2f);
        QueueAnimationForProtagonist("Talk");
        QueueWait(songLength - 4.5f);
        QueueAnimationForProtagonist(IdleString);
        QueueInvokeInFunctionCalls("DeactivateTheSubtitles");
        QueueInvokeInFunctionCalls("UndoDuckToSilence");
        QueueAnimationWithNameForObjectName("SMAlt2","Rodstaff");
        QueueWait(0.3f);
        QueueDisplayStringWithNumber(2015);
        QueueDisplayStringWithNumber(2016);
        QueueDisplayStringWithNumber(2017);
        QueueDisplayStringWithNumber(2018);
        QueueDisplayStringWithNumber(2019);
        QueueAnimationWithNameForObjectName("MAlt3","Rodstaff");
        QueueWait(1f);
        QueueUnblockTouchEvent();
        QueueDoDialogue("dRodstaff_root");
    }

    public void DeactivateTheSubtitles() {
        NCGUI.PurgeSubtitles();
    }

	/// <summary>
	/// Pushes a blank line for 2 seconds, then the song's text lines with their display times, in
	/// this order.
	/// </summary>
	public void SBSubtitles() {
		string systemLang = PersistentScript.GetStaticSystemLanguage();
        NCGUI.ActivateNotes();
		if(systemLang.Equals("DE")) {
            NCGUI.PushSubtitleLine(" ",2f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2000) ,3f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2001),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2002),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2003),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2004),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2005),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4814),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2006),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2007),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2008),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2009),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2010),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2011),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2012),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2013),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2014),3.2f);
		} else {
            NCGUI.PushSubtitleLine(" ",2f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2000),3f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2001),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2002),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2003),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2004),3.1f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2005),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4814),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2006),2.8f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2007),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2008),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2009),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2010),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2011),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2012),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2013),2.9f);
            NCGUI.PushSubtitleLine(FileLoader.GetLineContent(2014),3.2f);
		}
	}
    /// <summary>
    /// Hides the inventory, fetching the Gui first if needed.
    /// </summary>
    public void HideInventory() {
        if(theGui == null) {
            GameObject theDuck = this.gameObject;
            theGui = theDuck.GetComponent<Gui>();
        }
        theGui.HideInventory();
    }
    /// <summary>
    /// Sets the exit's target level; level 0 is ignored because DeactivateExitToLevel uses 0 to
    /// mean no exit.
    /// </summary>
    public void ActivateExitToLevel(string exitName, int toLevel) {
        if(!string.IsNullOrEmpty(exitName) && toLevel != 0) {
            GameObject exitGO = GameObjectFind(exitName);
            if(exitGO) {
                ObjectInteractive oi = exitGO.GetComponent<ObjectInteractive>();
                if(oi) {
                    oi.ExitLevel = toLevel;
                }
            }
        }
    }
    public void DeactivateExitToLevel(string exitName) {
        if(!string.IsNullOrEmpty(exitName)) {
            GameObject exitGO = GameObjectFind(exitName);
            if(exitGO) {
                ObjectInteractive oi = exitGO.GetComponent<ObjectInteractive>();
                if(oi) {
                    oi.ExitLevel = 0;
                }
            }
        }
    }

    /// <summary>
    /// Forwards a non-empty tutorial name to theBgEvents.
    /// </summary>
    public void HideTutorial(string tutName) {
        if(!string.IsNullOrEmpty(tutName)) {
            theBgEvents.DeactivateTutorial(tutName);
        }
    }

    /// <summary>
    /// Reports at once only when gcControl exists and IsGameCenterActive is true; the log line is
    /// written in every case.
    /// </summary>
    public void ReportAchievement(string nameOfA) {
        Debug.Log("trying to report " + nameOfA+" "+GameCenterController.IsGameCenterActive());
        if(gcControl) {
            if(GameCenterController.IsGameCenterActive()) {
                gcControl.ReportAchievement(nameOfA,false);
            }
        }
    }
    /// <summary>
    /// Counts each achievement once, using a PlayerPrefs key per name, then queues the report with
    /// a 2 second hold when the service is active. Once the earlier count reaches 19, any other
    /// achievement also triggers "Timewaster", which its own key limits to once.
    /// </summary>
    public void QueueReportAchievement(string aName) {
        if(PlayerPrefs.GetInt("reportAchievement_"+aName,0) == 0) {
            int noOfAchievms = GetValueForSetting("noOfAchievements");
            SetValueForSetting("noOfAchievements",noOfAchievms + 1);
            PlayerPrefs.SetInt("reportAchievement_"+aName,1);
            if(gcControl) {
                if(gcControl.GetGameCenterActive()) {
                AnimationStep reportAch = new AnimationStep();
                reportAch.ReportAchievement(aName);
                reportAch.SetTimeAfterStart(2f);
                theBgEvents.AddToAfterMovementAnimationQueue(reportAch);
                }
            }
            if(noOfAchievms >= 19 && !aName.Equals("Timewaster")) {
                Debug.Log("19 Achievements");
                SetFlag("justReportingAch",true);
                QueueReportAchievement("Timewaster");
            }
        } else {
            Debug.Log(aName + " reported before");
        }
    }

    public void RubicundAdvice() {
        TutorialManager.ShowTutorial ("Rubicund");
    }
    /// <summary>
    /// Moves "Gannet" behind the protagonist at order 3 through its ObjectInteractive.
    /// </summary>
    public void SortGannetToThree() {
        GameObject scar = GameObjectFind("Gannet");
        if(scar) {
            ObjectInteractive oi = scar.GetComponent<ObjectInteractive>();
            if(oi) {
                oi.SetSortingLayerName("BehindNelly");
                oi.SetSortingLayerOrder(3);
            }
        }
    }
    /// <summary>
    /// Resets the protagonist size stored on the background class.
    /// </summary>
    public void DoResetNellysSize(float size) {
        if(!bci) {
            GameObject tgo = FindBackgroundObject();
            if(tgo) {
                bci = tgo.GetComponent<BackgroundClassInteractive>(); 
            }
        }
        if(bci) {
            bci.ResetNellySize(size);
        }
    }

    /// <summary>
    /// Enables both named lights, plays the alarm animation and starts its sound loop; the
    /// deactivate method reverses each step.
    /// </summary>
    public void ActivateAlarmLights() {
        GameObject lightLamp1 = GameObjectFind("Point light");
        GameObject lightLamp2 = GameObjectFind("Spotlight");
        if(lightLamp1) {
            lightLamp1.GetComponent<Light>().enabled = true;
        }
        if(lightLamp2) {
            lightLamp2.GetComponent<Light>().enabled = true;
        }
        ChangeAnimationOfObject(InteractString,"AlarmLight",false);
        ActivateSoundLoop("AlarmLight");
    }
    public void DeactivateAlarmLights() {
        GameObject lightLamp1 = GameObjectFind("Point light");
        GameObject lightLamp2 = GameObjectFind("Spotlight");
        if(lightLamp1) {
            lightLamp1.GetComponent<Light>().enabled = false;
        }
        if(lightLamp2) {
            lightLamp2.GetComponent<Light>().enabled = false;
        }
        ChangeAnimationOfObject("ModifiedInteract","AlarmLight",false);
        DeactivateSoundLoop("AlarmLight");
    }

    public void MakeCursorInactive() {
        if(theGui) {
            theGui.MakeCursorInactive();
        }
    }

    /// <summary>
    /// Turns "Path" into an exit and activates the "RemoteWalkway" group.
    /// </summary>
    public void EnablePathInVB() {
        ChangeTagOfObject("Path","ExitTag");
        ActivateWalkwayGroup("RemoteWalkway");
    }
    /// <summary>
    /// Enables the overlay hotspot on "MakeScroll"; GameObject.Find is used directly, bypassing the
    /// name cache.
    /// </summary>
    public void EnableScrollButton() {
        GameObject theSBC = GameObject.Find ("MakeScroll");
        if(theSBC) {
            NCGUIOverlayHotspot ncO = theSBC.GetComponent<NCGUIOverlayHotspot>();
            if(ncO) {
                ncO.enabled = true;
            }
        }
    }
    /// <summary>
    /// Calls into TheSpryScript on "theSpry" for the win sequence or the break.
    /// </summary>
    public void PlayVerseEleven() {
        GameObject sprCont = GameObjectFind("theSpry");
        if(sprCont) {
            TheSpryScript tss = sprCont.GetComponent<TheSpryScript>();
            if(tss) {
                tss.PrepareWinSequence();
            }
        }
    }
    public void BreakSprySong() {
        GameObject sprCont = GameObjectFind("theSpry");
        if(sprCont) {
            TheSpryScript tss = sprCont.GetComponent<TheSpryScript>();
            if(tss) {
                tss.BreakNow();
            }
        }
    }
    /// <summary>
    /// Switches the ray off through VCLightScript without its animation.
    /// </summary>
    public void DeactivateLightray() {
        GameObject theRay = GameObjectFind("Light");
        if(theRay) {
            VCLightScript vcl = theRay.GetComponent<VCLightScript>();
            if(vcl) {
                vcl.DeactivateRayNoAnim();
            }
        }
    }
    
    /// <summary>
    /// Accepts any text containing "right" or "left" in any case; other values leave the side
    /// unchanged.
    /// </summary>
    public void ChangeSpeechBubbleActiveSide(string side, string objectName) {
        GameObject go = GameObjectFind(objectName);
        if (go) {
            ObjectInteractive oi = go.GetComponent<ObjectInteractive>();
            if (oi) {
                if (side.IndexOf("right", StringComparison.OrdinalIgnoreCase) > -1) {
                    oi.activeSide = "Right";
                } else if (side.IndexOf("left", StringComparison.OrdinalIgnoreCase) > -1) {
                    oi.activeSide = "Left";
                }
            }
        }
    }

    /// <summary>
    /// Swaps in the dropped jug and the second figure, queues its walk, turn and exit with touch
    /// blocked, then a fade-out; the jug hide and the knowForestPath flag happen at once.
    /// </summary>
    public void DroppedJugAppear() {
        BlockTouchEvents();
        MakeVisible("JugDropped");
        MakeVisible("Eric2");
        MakeInvisible("Eric",true);
        GameObject eric2 = GameObjectFind("Eric2");
        if(eric2) {
            QueueAnimationWithNameForObjectName("Walk","Eric2");
            GameObject toMove = GameObjectFind("Eric2");
            if (toMove != null) {
                MoveObject mo = toMove.GetComponent<MoveObject>();
                AnimationStep MakeEricWalk = new AnimationStep(mo);
                MakeEricWalk.SetTargetPosition(new Vector3(-14.5f,-4.93f,21.5f),1.8f);
                MakeEricWalk.SetTargetSize(new Vector3(0.8f,0.8f,1f));
                MakeEricWalk.SetTimeAfterStart(0.01f);
                theBgEvents.AddToAfterMovementAnimationQueue(MakeEricWalk);
            }
            QueueBlockTouchEvent();
            QueueWait(1.8f);
            QueueInvokeInFunctionCalls("EricSwitch");
            QueueAnimationWithNameForObjectName(IdleString,"Eric2");
            QueueWait(0.05f);
            QueueBlockTouchEvent();
            QueueAnimationWithNameForObjectName("Upward","Eric2");
            QueueWait(0.2f);
            QueueAnimationWithNameForObjectName("LeftUpward","Eric2");
            QueueWait(0.2f);
            QueueAnimationWithNameForObjectName("Left","Eric2");
            QueueWait(0.2f);
            QueueAnimationWithNameForObjectName("Walk","Eric2");
            QueueWait(0.05f);
            QueueMoveObjectToPosition("Eric2",new Vector3(-27.2708f,-4.93f,21.5f),3.5f);
            QueueWait(3f);
        }
        QueueInvokeInFunctionCalls("FadeEricOut");
        QueueUnblockTouchEvent();
        MakeInvisible("Jug",true);
        SetFlag("knowForestPath",true);
    }
    /// <summary>
    /// On level 31 only, moves "Eric2" behind the protagonist at order 14.
    /// </summary>
    public void EricSwitch() {
        if(PersistentScript.GetLoadedLevel() == 31) {
            GameObject eric2 = GameObjectFind("Eric2");
            if(eric2) {
                eric2.GetComponent<Renderer>().sortingLayerName = "BehindNelly";
                eric2.GetComponent<Renderer>().sortingOrder = 14;
            }
        }
    }
    /// <summary>
    /// Shows a random line in first..last inclusive, swapping reversed bounds: (12, 10) picks 10,
    /// 11 or 12. Equal bounds show that line.
    /// </summary>
    public void QueueDisplayRandom(int first, int last) {
        if(last == first) {
            QueueDisplayStringWithNumber(last);
            return;
        } else if(last < first ) {
            int temp = last;
            last = first;
            first = temp;
        }
        int toDisplay = 0;
        toDisplay = UnityEngine.Random.Range(first,last + 1);
        if(toDisplay == last + 1) {
            toDisplay = last;
        }
        QueueDisplayStringWithNumber(toDisplay);
    }
    
    /// <summary>
    /// Swaps between the static and animated versions of the character, copying position and scale
    /// to the shown one and setting "SebCollider" to 1.5 times that scale; an optional animation is
    /// applied to the shown version.
    /// </summary>
    public void SwitchSebastian(bool animated, string animation = "") {
        if(animated) {
            GameObject aniSeb = GameObjectFind("SebastianAnim");
            GameObject nonAni = GameObjectFind(SebastianName);
            GameObject sebbyCol = GameObjectFind("SebCollider");
            if(aniSeb && nonAni) {
                aniSeb.transform.position = nonAni.transform.position;
                aniSeb.transform.localScale = nonAni.transform.localScale;
                sebbyCol.transform.position = nonAni.transform.position;
                sebbyCol.transform.localScale = nonAni.transform.localScale * 1.5f;
                if(!animation.Equals(string.Empty)) {
                    ChangeAnimationOfObject(animation,"SebastianAnim",false);
                }
                nonAni.GetComponent<Renderer>().enabled = false;
                aniSeb.GetComponent<Renderer>().enabled = true;
            }
        } else {
            GameObject aniSeb = GameObjectFind("SebastianAnim");
            GameObject nonAni = GameObjectFind(SebastianName);
            GameObject sebbyCol = GameObjectFind("SebCollider");
            if(aniSeb && nonAni) {
                nonAni.transform.position = aniSeb.transform.position;
                nonAni.transform.localScale = aniSeb.transform.localScale;
                sebbyCol.transform.position = aniSeb.transform.position;
                sebbyCol.transform.localScale = aniSeb.transform.localScale * 1.5f;
                if(!animation.Equals(string.Empty)) {
                    ChangeAnimationOfObject(animation,SebastianName,false);
                }
                aniSeb.GetComponent<Renderer>().enabled = false;
                nonAni.GetComponent<Renderer>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Sets the protagonist's reverb preset from a name; no AudioReverbFilter means no change.
    /// </summary>
    public void SetReverbFilter(string filtername) {
        GameObject nelli = FindProtagonist();
        if(nelli) {
            UnityEngine.AudioReverbFilter arf = nelli.GetComponent<AudioReverbFilter>();
            if(arf != null) {
                arf.reverbPreset = GetPresetForString(filtername);
            }
        }
    }
    // The reverb preset of that name, case aside; an empty or unknown name gives Off
    public AudioReverbPreset GetPresetForString(string presetName) {
        AudioReverbPreset preset;
        // Enum.TryParse also accepts numeric text such as "3", so IsDefined is needed to reject
        // numbers outside the enum.
        if (!string.IsNullOrEmpty(presetName) && Enum.TryParse(presetName.Trim(), true, out preset) && Enum.IsDefined(typeof(AudioReverbPreset), preset)) {
            return preset;
        }
        return AudioReverbPreset.Off;
    }
    /// <summary>
    /// Passes a non-zero position to the DockingBoardBG on "Background".
    /// </summary>
    public void CheckBoardPosition(Vector3 pos) {
        if(pos != Vector3zero) {
            GameObject bg = GameObjectFind("Background");
            if(bg) {
                DockingBoardBG db = bg.GetComponent<DockingBoardBG>();
                if(db) {
                    db.CheckBoardPositionInClass(pos);
                }
            }
        }
    }

    /// <summary>
    /// Slides "ElMonoContainer" away over 8 seconds, starts the "ElMono" repeat animation, then
    /// hides it after 8 seconds.
    /// </summary>
    public void MoveMonoOutInGloomholm() {
        GameObject monoContainer = GameObjectFind("ElMonoContainer");
        if(monoContainer) {
            MoveObject mc2 = monoContainer.GetComponent<MoveObject>();
            if(mc2) {
                mc2.SetTargetPosition(new Vector3(-23.06f,-9.33f,22f),8f);
                mc2.Unsuspend();
            }
        }
        GameObject monoMonoObject = GameObjectFind("ElMono");
        if(monoMonoObject) {
            FunAnimator fa = monoMonoObject.GetComponent<FunAnimator>();
            if(fa) {
                fa.RepeatRepeatMove();
            }
        }
        Invoke("MakeElMonoInvisible",8f);
    }

    public void MakeElMonoInvisible() {
        DoAnimationForObject("ModifiedInteract","ElMono");
        MakeInvisible("ElMono",true);
    }
    
    public void BumpOnHead() {
        StalacHit();
        BlockTouchEvents();
        GameObject vcl2 = GameObjectFind("Light");
        if(vcl2) {
            VCLightScript vcs = vcl2.GetComponent<VCLightScript>();
            if(vcs) {
                vcs.DeactivateRay();
            }
        }
        DoAnimationForObject("SMAlt3",ProtagonistName);
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(5074);
        QueueWait(0.5f);
        QueueAnimationForProtagonist("TMAlt3");
        QueueWait (0.7f);
        QueueDisplayStringWithNumber(5092);
        QueueUnblockTouchEvent();
    }
    
    public void StalacHit() {
        MakeVisible("StalacHitter");
        DoAnimationForObject(InteractString,"StalacHitter");
    }
    
    /// <summary>
    /// Plugs the fourth vent directly and sets its flag without the vent count of Stalag3Dropped.
    /// </summary>
    public void MakeVisiblePlug() {
        MakeVisible("stalac3plug");
        MakeInvisible("stalac3", true);
        DoSound("stalac_impact");
        ChangeAnimationOfObject(InteractString, "VentRight2", false);
        SetFlag("vent3filled", true);
    }
    
    /// <summary>
    /// Sets the character's sorting order to 12; SortSebToOne sets 1.
    /// </summary>
    public void SortSebToTwelve() {
        GameObject sebby = GameObjectFind(SebastianName);
        if(sebby) {
            Renderer sr = sebby.GetComponent<Renderer>();
            if(sr == null) {
                sr = gameObject.GetComponent<UnityEngine.SpriteRenderer>();
            }
            if(sr != null) {
                sr.sortingOrder = 12;
            }
        }
    }
    
    public void SortSebToOne() {
        GameObject sebby = GameObjectFind(SebastianName);
        if(sebby) {
            Renderer sr = sebby.GetComponent<Renderer>();
            if(sr == null) {
                sr = gameObject.GetComponent<UnityEngine.SpriteRenderer>();
            }
            if(sr != null) {
                sr.sortingOrder = 1;
            }
        }
    }
    /// <summary>
    /// On aspect ratios below the threshold, restores the orthographic size saved by
    /// ZoomInCameraSmall; a missing or tiny saved value leaves the camera alone.
    /// </summary>
    public void ZoomOutCameraSmall() {
        if(PersistentScript.GetAspectRatio() < 1.882353f) {
            Camera cam = UnityEngine.Camera.main;
            if(cam != null) {
                if(cam.orthographic) {
                    float normalZoom = PlayerPrefs.GetFloat("cameraSizeBeforeZoom",0f);
                    if(normalZoom > 0.01f) {
                        cam.orthographicSize = normalZoom;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Saves the current orthographic size to PlayerPrefs and zooms in by 1.2: size 5 becomes about
    /// 4.17.
    /// </summary>
    public void ZoomInCameraSmall() {
        if(PersistentScript.GetAspectRatio() < 1.882353f) {
            Camera cam = UnityEngine.Camera.main;
            if(cam != null) {
                if(cam.orthographic) {
                    float currentSize = cam.orthographicSize;
                    PlayerPrefs.SetFloat("cameraSizeBeforeZoom",currentSize);
                    cam.orthographicSize = currentSize / 1.2f;
                }
            }

        }
    }
}
