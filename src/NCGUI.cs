/*
 * Runs a single persistent Unity UI controller: the first instance to start becomes the static
 * `me` that the static entry points route through, survives scene loads, and destroys any later
 * duplicate. Other game code drives it through static calls that set fields or flags, and
 * LateUpdate then advances screen transitions, removes or instantiates overlays, resolves
 * asynchronous overlay loads and refreshes the inventory hover label once per frame. Button
 * callbacks set one-shot booleans, which callers read with the Consume members; these clear the
 * flag as they return it. Speech bubbles, dialogue choices, the inventory list, timed subtitle
 * queues, letterbox bars and the save/load file panel all share this singleton state, so many
 * static methods return early when no instance exists.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class NCGUI : MonoBehaviour
{
    /// <summary>
    /// Target aspect ratio of 16:9 (about 1.778); SetBarHeights measures the screen's aspect
    /// against it to decide between top/bottom bars, side bars or none.
    /// </summary>
    private const float idealRatio = 16.0f / 9.0f;
    /// <summary>
    /// A 16:10 aspect ratio. Screens within 0.05 of it also enable BottomBar2 and shift the overlay
    /// hint image down.
    /// </summary>
    private const float sixteenByTen = 1.6f;
    /// <summary>
    /// The one live instance. Start assigns it, and static methods test it before touching any
    /// instance field.
    /// </summary>
    static private NCGUI me;

    public Text SceneText;
    public Text InventoryText;
    public Text HotspotText;
    public static bool justPickedInventory = false;

    public GameObject SpeakBox;
    Inventory theInventoryScript;

    public GameObject DialogueBase;
    public NCGUIGenericUIList DialogChoices;
    public NCGUIGenericUIList InventoryChoices;

    /// <summary>
    /// Filled in Start from the platform path separator and used to build the pending screenshot
    /// path. Until Start runs it is empty.
    /// </summary>
    string directorySeparator = string.Empty;

    /// <summary>
    /// Returns a language code by priority: the value from PersistentScript wins whenever it is
    /// non-empty; otherwise the stored "systemLanguage" preference is used; only when that is empty
    /// or not exactly two characters is the OS language mapped. Callers compare the result against
    /// "DE", "IT", "FR" and "ES" and treat anything else as English.
    /// </summary>
    string GetCurrentLanguage()
    {

        // Apple language settings over a particular value
        string currentLang = PersistentScript.GetStaticSystemLanguage();
        if (!string.IsNullOrEmpty(currentLang))
        {
            return currentLang;
        }
        // Android language from menu
        currentLang = PlayerPrefs.GetString("systemLanguage", string.Empty);

        // If empty check Application.systemLanguage, if of defined set - otherwise leave as is...
        if (currentLang.Equals(string.Empty) || currentLang == null || currentLang.Length != 2)
        {
            // The SystemLanguage enum name is compared as text. Only five languages are mapped;
            // any other OS language leaves the stored value unchanged, even if it is empty or not
            // two letters long.
            string ApplicationModeLang = Application.systemLanguage.ToString();
            if (ApplicationModeLang.Equals("English"))
            {
                currentLang = "EN";
            }
            else if (ApplicationModeLang.Equals("German"))
            {
                currentLang = "DE";
            }
            else if (ApplicationModeLang.Equals("French"))
            {
                currentLang = "FR";
            }
            else if (ApplicationModeLang.Equals("Spanish"))
            {
                currentLang = "ES";
            }
            else if (ApplicationModeLang.Equals("Italian"))
            {
                currentLang = "IT";
            }
        }

        return currentLang;
    }

    /// <summary>
    /// Singleton setup. A second copy that arrives with a later scene is destroyed at once and
    /// returns before it can reset any shared UI state. The first copy is kept across scene loads
    /// so its overlays, subtitles and transitions persist.
    /// </summary>
    void Start()
    {
        if (me)
        {
            // Already alive!
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            me = this;
            DontDestroyOnLoad(gameObject);
        }
        
        // The scaler is cached in a static so that SetBarHeights can later switch it to match
        // height on screens wider than 16:9.
        if (theCanvasScaler == null)
        {
            theCanvasScaler = gameObject.GetComponent<CanvasScaler>();
        }

        // The platform flags must be copied before RefereshEventSystems runs, because that method
        // reads them to decide which input modules to enable.
        TouchPlatform = PersistentScript.TouchPlatform;
        MobilePlatform = PersistentScript.MobilePlatform;
        me.RefereshEventSystems();

        // Touch platforms use the picker frame. It changes how HoverFallthrough tests for UI under
        // the pointer and when the inventory label text is shown.
        if (TouchPlatform)
        {
            bUsePickerFrame = true;
        }
        else
        {
            bUsePickerFrame = false;
        }

        if (SceneText)
        {
            SceneText.text = string.Empty;
            SceneText.gameObject.SetActive(true);
        }

        if (HotspotText)
        {
            HotspotText.text = String.Empty;
            HotspotText.gameObject.SetActive(true);
        }

        if (InventoryText)
        {
            InventoryText.text = string.Empty;
        }

        if (SpeakBox)
        {
            // The speech box is a template kept hidden three screen widths to the right.
            // FireBubble clones it and copies its local position, scale and rotation onto each
            // clone.
            SpeakBox.transform.position = Vector3.right * (float)Screen.width * 3.0f;
            SpeakBox.SetActive(false);
        }

        if (DialogueBase)
        {
            DialogueBase.SetActive(false);
        }

        if (clockwipe)
        {
            clockwipe.gameObject.SetActive(false);
        }

        if (iris)
        {
            iris.SetActive(false);
        }

        if (fade)
        {
            fade.gameObject.SetActive(false);
        }
        if (inventoryPicker)
        {
            inventoryPicker.gameObject.SetActive(false);
        }

        if (gamePadSelector)
        {
            gamePadSelector.gameObject.SetActive(false);
        }

        if (SubtitleLine)
        {
            SubtitleLine.text = string.Empty;
            SubtitleLine.gameObject.SetActive(false);
        }

        if (SubtitleSpokenLine)
        {
            SubtitleSpokenLine.text = string.Empty;
            SubtitleSpokenLine.gameObject.SetActive(false);
        }

        if (SubtitleSpokenObject)
        {
            SubtitleSpokenObject.gameObject.SetActive(false);
        }

        if (SubtitleSpokenSmallObject)
        {
            SubtitleSpokenSmallObject.gameObject.SetActive(false);
        }

        // Records the overlay root image's authored alpha so ResetOverlayBackgroundColour can
        // restore it after the Set colour methods overwrite it.
        if (me.ClickableOverlayRoot)
        {
            Image theRootImage = me.ClickableOverlayRoot.GetComponent<Image>();
            if (theRootImage){
                overlayBackgroundBaseAlpha = theRootImage.color.a;
            }
        }


        // With no overlay yet, this call only clears the hotspot text and hides the overlay root
        // and back button. On touch platforms it also starts the background click timer.
        TrashOverlay();
        directorySeparator = System.IO.Path.DirectorySeparatorChar.ToString();
        // HoverFallthrough raycasts against this GUI's own raycaster when the picker frame is in
        // use.
        theRaycaster = gameObject.GetComponent<GraphicRaycaster>();

        // Hides every configured concealable object until Reveal is called.
        Conceal();

        
    }

    public static void StartLoadingIndicator()
    {
        if (me && me.LoadingIndicator)
        {
            me.LoadingIndicator.SetActive(true);
        }
    }
    public static void StopLoadingIndicator()
    {
        if (me && me.LoadingIndicator)
        {
            me.LoadingIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Asks each known text element to reapply its font through FontChangerScript.ChangeNow.
    /// Elements that lack the script are skipped. The method reads `me` directly, so it needs a
    /// live instance.
    /// </summary>
    public static void ChangeFontStyleDyslexic()
    {

        GameObject updateTemp = null;

        if (me.InventoryText)
        {
            updateTemp = me.InventoryText.gameObject;
            if (updateTemp)
            {
                FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
                if (theScript)
                {
                    theScript.ChangeNow();
                }
            }
        }
        if (me.SceneText)
        {
            updateTemp = me.SceneText.gameObject;
            if (updateTemp)
            {
                FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
                if (theScript)
                {
                    theScript.ChangeNow();
                }
            }
        }
        if (me.HotspotText)
        {
            updateTemp = me.HotspotText.gameObject;
            if (updateTemp)
            {
                FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
                if (theScript)
                {
                    theScript.ChangeNow();
                }
            }
        }

        // GameObject.Find only sees active objects and returns the first match, so at most one
        // "Pickable" and one "InnerText" object are updated, and only when active.
        updateTemp = GameObject.Find("Pickable");
        if (updateTemp)
        {
            FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
            if (theScript)
            {
                theScript.ChangeNow();
            }
        }

        updateTemp = GameObject.Find("InnerText");
        if (updateTemp)
        {
            FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
            if (theScript)
            {
                theScript.ChangeNow();
            }
        }

        if (me.SubtitleLine)
        {
            updateTemp = me.SubtitleLine.gameObject;
            if (updateTemp)
            {
                FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
                if (theScript)
                {
                    theScript.ChangeNow();
                }
            }
        }
		 if (me.SubtitleSpokenLine)
        {
            updateTemp = me.SubtitleSpokenLine.gameObject;
            if (updateTemp)
            {
                FontChangerScript theScript = updateTemp.GetComponent<FontChangerScript>();
                if (theScript)
                {
                    theScript.ChangeNow();
                }
            }
        }
    }


    /// <summary>
    /// Passed to GeneralInventoryScript.GetLocalizedName when the hover label is translated. This
    /// class only ever sets it to true, through RenameLabels.
    /// </summary>
    public bool languageChanged;

    public static void RenameLabels(){
        me.languageChanged = true;
    }
    public static bool LanguageChanged(){
        return me.languageChanged;
    }
    /// <summary>
    /// Destroying the singleton's GameObject makes `me` compare equal to null once destruction
    /// completes, so the guarded static methods then return early.
    /// </summary>
    internal static void DeleteObjects()
    {
        if (me)
        {
            Destroy(me.gameObject);
        }
    }

    /// <summary>
    /// Clones the SpeakBox template under the same parent and returns its NCGUISpeakBox component.
    /// It returns null when there is no template or the clone fails.
    /// </summary>
    NCGUISpeakBox FireBubble()
    {
        if (!SpeakBox)
        {
            return null;
        }
        GameObject Bubble = GameObject.Instantiate(SpeakBox);
        if (Bubble)
        {
            // SetParent keeps the world transform by default, so the following lines copy the
            // template's local position, scale and rotation explicitly to give every clone the
            // same layout.
            Bubble.transform.SetParent(SpeakBox.transform.parent);
            RectTransform rtA = SpeakBox.GetComponent<RectTransform>();
            RectTransform rtB = Bubble.GetComponent<RectTransform>();
            rtB.transform.localPosition = rtA.transform.localPosition;
            rtB.transform.localScale = rtA.transform.localScale;
            rtB.transform.localRotation = rtA.transform.localRotation;

            return Bubble.GetComponent<NCGUISpeakBox>();
        }
        return null;
    }

    /// <summary>
    /// One-shot flag. When set, the next OnLevelWasLoaded call only clears it and skips the
    /// per-scene reset.
    /// </summary>
    bool bIgnoreNextLevelLoad = false;

    public static void IgnoreNextLevelLoad()
    {
        if (me)
        {
            me.bIgnoreNextLevelLoad = true;
        }
    }

    /// <summary>
    /// Per-scene reset: input modules are re-enabled, the cached renderer for "Nelly" is dropped
    /// because it belonged to the old scene, and the file panel reverts to load mode. The map
    /// button is only switched on here when both preferences are positive; it is never switched off
    /// here.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (bIgnoreNextLevelLoad)
        {
            bIgnoreNextLevelLoad = false;
            return;
        }

        RefereshEventSystems();
        nellyRenderer = null;
        if(me){
            bLoadMode = true;
        }
        if (MapButton)
        {
            if (NCPlayerPrefs.GetInt("inSecondAct", 0) > 0 && NCPlayerPrefs.GetInt("gotMap", 0) > 0)
            {
                MapButton.SetActive(true);
            }
        }
    }

    public GameObject MapButton;

    /// <summary>
    /// Reports whether a live instance exists.
    /// </summary>
    internal static bool SystemActive()
    {
        return (me) ? true : false;
    }

    internal static void SetEmptyMouseOverString()
    {
        if (!me){
            return;
        }
        if (me.SceneText != null && me.SceneText.text != null)
        {
            me.SceneText.text = string.Empty;
        }
    }
    /// <summary>
    /// Writes the scene text only when it differs from what is already shown, so a caller can
    /// repeat the same hover string every frame without reassigning the Text.
    /// </summary>
    internal static void SetMouseOverString(string mouseOverString)
    {
        if (!me){
            return;
        }
 
        if (me.SceneText)
        {
            string testStr = me.SceneText.text;
            if (testStr != null && !testStr.Equals(mouseOverString) )
            {
                me.SceneText.text = mouseOverString;
            }
        }
    }

    /// <summary>
    /// Hotspot labels are only shown on non-touch platforms. On touch platforms this call leaves
    /// the hotspot text unchanged.
    /// </summary>
    internal static void SetMouseOverStringHotspot(string mouseOverString)
    {
        

        if (!TouchPlatform)
        {
            if (!me){
                return;
            }
            if (me.HotspotText)
            {
                me.HotspotText.text = mouseOverString;
            }
        }
    }

    /// <summary>
    /// Destroys only children named "TutorialPopupInvTut". Because LocalInstantiateOverlay gives
    /// instances the prefab's name without "(Clone)", an overlay sent to limbo can be matched this
    /// way. When the "showClueTagAfterwards" preference is set and the loaded level index is 1, the
    /// preference is cleared and the "Clue" tutorial is shown.
    /// </summary>
    internal static void PurgeOverlayLimboInv(){
        if (!me){
            return;
        }
        if (me.OverlayLimbo)
        {
            int childCount = me.OverlayLimbo.childCount;
            // Destroy takes effect at the end of the frame, so the children stay in place while
            // the loop runs and the saved count and indices remain valid.
            for (int i = 0; i < childCount; ++i)
            {
                Transform theChild = me.OverlayLimbo.GetChild(i);
                if (theChild && theChild.gameObject)
                {
                    if (theChild.gameObject.name.Equals("TutorialPopupInvTut"))
                    {
                        GameObject.Destroy(theChild.gameObject);
                        if (NCPlayerPrefs.GetInt("showClueTagAfterwards", 0) != 0)
                        {
                            if (PersistentScript.GetLoadedLevel() == 1)
                            {
                                NCPlayerPrefs.SetInt("showClueTagAfterwards", 0);
                                TutorialManager.ShowTutorial("Clue");
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes every overlay that a flush sent to OverlayLimbo. As above, deferred destruction
    /// keeps the index loop valid.
    /// </summary>
    internal static void PurgeOverlayLimbo()
    {
        if (!me){
            return;
        }
        if (me.OverlayLimbo)
        {
            int childCount = me.OverlayLimbo.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                Transform theChild = me.OverlayLimbo.GetChild(i);
                if (theChild && theChild.gameObject)
                {
                    GameObject.Destroy(theChild.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Only clears the current overlay when it carries a TutorialPopup. ClearOverlay just flags it,
    /// so the overlay is removed in the next LateUpdate.
    /// </summary>
    internal static void HideTutorialNote()
    {
        if (me && me.currentOverlay && me.currentOverlay.GetComponent<TutorialPopup>())
        {
            ClearOverlay();
        }
    }

    internal static void DisplayString(string s, float p)
    {
    }

    /// <summary>
    /// Reports whether the active bubble was clicked, and false when no bubble exists. Unlike the
    /// Consume methods it does not reset the state.
    /// </summary>
    internal static bool DialogUserClickSkipped()
    {
        if (fireAndForgetBubble)
        {
            return fireAndForgetBubble.BeenClicked;
        }
        return false;
    }
    public static void ClickBubble()
    {
        if (fireAndForgetBubble)
        {
            fireAndForgetBubble.SetClicked();
        }
    }

    /// <summary>
    /// Repeat-suppression key: the line text with the speaker's name appended, or the line alone
    /// when there is no speaker. Only ClearBubbleSpeak resets it, and only while a bubble exists.
    /// </summary>
    static string sBubbleSpeakSpamPrevention = string.Empty;
    /// <summary>
    /// The single active speech bubble. Starting a new line always kills the previous one first.
    /// </summary>
    static NCGUISpeakBox fireAndForgetBubble = null;

    /// <summary>
    /// UnityEngine.Object overloads the comparison, so a bubble that was destroyed elsewhere also
    /// counts as inactive.
    /// </summary>
    public static bool IsBubbleActive()
    {
        if (fireAndForgetBubble != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A choice is treated as active while the choice list object itself is active (activeSelf),
    /// whatever the state of its parents.
    /// </summary>
    public static bool IsDialogueChoiceActive()
    {
        if (me)
        {
            NCGUIGenericUIList theDialogueChoices = me.DialogChoices;
            if (theDialogueChoices)
            {
                GameObject choicesObj = theDialogueChoices.gameObject;
                if (choicesObj && choicesObj.activeSelf)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Kills the active bubble, forgets its repeat key, blanks the scene text and makes the inline
    /// scene and hotspot texts visible again. Nothing happens when no bubble exists.
    /// </summary>
    internal static void ClearBubbleSpeak()
    {
        if (fireAndForgetBubble)
        {
            sBubbleSpeakSpamPrevention = string.Empty;
            fireAndForgetBubble.Kill();
            fireAndForgetBubble = null;
            me.SceneText.text = string.Empty;
            me.SceneText.gameObject.SetActive(true);
            me.HotspotText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Cached renderer of the object named "Nelly", used as the reference point for the bubble's
    /// side. OnLevelWasLoaded clears it so it is looked up again in each scene.
    /// </summary>
    static SpriteRenderer nellyRenderer;
    /// <summary>
    /// Shows one line of speech in a cloned bubble. It skips exact repeats, kills any previous
    /// bubble, hides the inline texts, then sets offset, content and colour. Voice-overs get no
    /// nipple. Otherwise an overridden side is applied directly, or, for speakers other than
    /// "Nelly", the side is worked out from where the speaker stands relative to "Nelly". Finally
    /// the bubble is attached to the speaker and activated.
    /// </summary>
    internal static void BubbleSpeak(string lineToDisplay, Gui.activeSide activeSide, Color col, bool bIsVoiceOver, SpriteRenderer WhoIsTalking,
        Vector2 AdditionalXYOffset, bool activeSideOverridden = false, float OffsetNippleBy = 0.0f, bool ForceVerticalFlip = false)
    {

        // Example: "Hello" spoken by a renderer named "Bob" stores the key "HelloBob". A second
        // call with the same line and speaker returns here while that bubble is still alive, while
        // the same line from another speaker goes through.
        if ((WhoIsTalking != null && (lineToDisplay + WhoIsTalking.name).Equals(sBubbleSpeakSpamPrevention))
            || (WhoIsTalking==null && lineToDisplay == sBubbleSpeakSpamPrevention))
        {
            // We're already speaking this Line (or will be shortly from a skippable list), ignore this reissue and return
            return;
        }

        // Alpha is forced to 1 so the bubble text is fully opaque whatever colour the caller
        // passes.
        col.a = 1.0f;

        //
        // Ensure alpha 100% (incase restoring fade from hypno)
        //
        ClearBubbleSpeak();

        // Store as an antispam
        if (WhoIsTalking != null){
            // The key is stored before the instance check below, so even without a live instance
            // an identical later call is ignored.
            sBubbleSpeakSpamPrevention = lineToDisplay + WhoIsTalking.name;
        }
        else{
            sBubbleSpeakSpamPrevention = lineToDisplay;
        }

        // Fire a fire-forget bubble
        if(!me){
            return;
        }
        fireAndForgetBubble = me.FireBubble();
        if (WhoIsTalking)
        {
            fireAndForgetBubble.setName(WhoIsTalking.name);
        }
        if (OffsetNippleBy != 0)
        {
            fireAndForgetBubble.FudgeNipples(OffsetNippleBy);
        }

        // The clone may be null if the SpeakBox template is missing.
        if (fireAndForgetBubble)
        {
            //
            // Hide the Inline Text
            //
            me.SceneText.gameObject.SetActive(false);
            me.HotspotText.gameObject.SetActive(false);

            // Set the Text Line
            fireAndForgetBubble.SetBaseOffset(AdditionalXYOffset);
            fireAndForgetBubble.SetContent(lineToDisplay);
            fireAndForgetBubble.SetColour(col);

            if (ForceVerticalFlip)
            {
                fireAndForgetBubble.ForceVFlip();
            }

            // Set the talker stylistics
            if (bIsVoiceOver){
                fireAndForgetBubble.ClearNipple();
                fireAndForgetBubble.isVoiceOver = true;
            }
            else
            {
                fireAndForgetBubble.isVoiceOver = false;

                // If active side overridden use side
                if (activeSideOverridden)
                {
                    // Middle maps to a bottom-pointing nipple. The second argument marks the side
                    // as explicitly chosen.
                    switch (activeSide)
                    {

                        case Gui.activeSide.Left:
                            fireAndForgetBubble.ConfigureNippleForDirection(NCGUISpeakBox.Side.Left, true);
                            break;
                        case Gui.activeSide.Right:
                            fireAndForgetBubble.ConfigureNippleForDirection(NCGUISpeakBox.Side.Right, true);
                            break;
                        case Gui.activeSide.Middle:
                            fireAndForgetBubble.ConfigureNippleForDirection(NCGUISpeakBox.Side.Bottom, true);
                            break;
                    }
                }
            }
            if (WhoIsTalking)
            {
                if (!nellyRenderer)
                {
                    GameObject hypotheticalNelly = GameObject.Find("Nelly");
                    if (hypotheticalNelly)
                    {
                        nellyRenderer = hypotheticalNelly.GetComponent<SpriteRenderer>();
                    }
                }
                if (nellyRenderer && WhoIsTalking.sprite)
                {
                    if (WhoIsTalking != nellyRenderer)
                    {
                        // Do Not Recalibrate if side is overridden (otherwise middle), vector line check from Nelly's Position
                        if ( !activeSideOverridden )
                        {
                            // Example: with "Nelly" at x = 0, a speaker at x = 3 gives a dot
                            // product of 1 and a Left nipple, and a speaker at x = -2 gives Right.
                            // A speaker directly above or below gives 0 and therefore also Right.
                            Vector3 vectorToWhoIsTalking = (WhoIsTalking.transform.position - nellyRenderer.transform.position).normalized;

                            if (Vector3.Dot(vectorToWhoIsTalking, Vector3.right) > 0)
                            {
                                fireAndForgetBubble.ConfigureNippleForDirection(NCGUISpeakBox.Side.Left);
                            }
                            else
                            {
                                fireAndForgetBubble.ConfigureNippleForDirection(NCGUISpeakBox.Side.Right);
                            }
                        }
                    }
                    // The world target is set for any speaker with a sprite, including "Nelly"
                    // herself, but only when the "Nelly" object was found.
                    fireAndForgetBubble.setWorldTarget(WhoIsTalking);
                }
            }
            fireAndForgetBubble.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Load mode must be set before the overlay arrives, because LocalInstantiateOverlay reads
    /// bLoadMode to choose between the Load and Save population.
    /// </summary>
    public void LoadClicked()
    {
        bLoadMode = true;
        LoadAndShowOverlayFromResources("FilePanelOverlay");
    }

    /// <summary>
    /// Selects which list the file panel shows. Only SaveShow sets it to false; loading a level,
    /// LoadClicked and PrepFileMenuLoadMode set it back to true.
    /// </summary>
    bool bLoadMode = true;
    public static void PrepFileMenuLoadMode(){
        if (!me){
            return;
        }
        me.bLoadMode = true;
    }

    

    /// <summary>
    /// Prepares the game for the load panel: any Gui display is stopped, tutorials are hidden and
    /// the normal cursor is restored. It then sets a localized header, switches the dialog to Load
    /// mode and refills the list from the written saves. With a joystick connected, the last entry
    /// is activated so there is an initial selection.
    /// </summary>
    void PopulateFilePanelForLoad(NCGUIDialogWindow FileDialog)
    {
        GameObject GuiObject = GameObject.Find("PersistentSettings");
        if (GuiObject != null)
        {
            Gui theGuiScript = GuiObject.GetComponent<Gui>();
            if (theGuiScript != null)
            {
                // Stop the display of anything
                if (theGuiScript.GetActiveMode() != Gui.activeMode.Nothing)
                {
                    theGuiScript.StopDisplayOfAnything();
                }
                // Get rid of any warning tutorials
                theGuiScript.HideTutorialNote();
                // Restore regular cursor
                theGuiScript.ChangeToRegularCursor();

                theGuiScript.ShowCursor();
            }
        }

        if (!FileDialog)
        {
            return;
        }

        string currentLang = GetCurrentLanguage();

        // Any language code other than these four, including a non-two-letter one, gets the
        // English header.
        if (currentLang.Equals("DE"))
        {
            FileDialog.ConfigureHeader("Laden");
        }
        else if (currentLang.Equals("IT"))
        {
            FileDialog.ConfigureHeader("Carica");
        }
        else if (currentLang.Equals("FR"))
        {
            FileDialog.ConfigureHeader("Charger");
        }
        else if (currentLang.Equals("ES"))
        {
            FileDialog.ConfigureHeader("Cargar");
        }
        else
        {
            FileDialog.ConfigureHeader("Load");
        }


        FileDialog.ConfigureMode(NCGUIDialogWindow.DialogModeID.Load);
        FileDialog.ClearModeList(NCGUIDialogWindow.DialogModeID.Load);

        // Each returned save name becomes one list entry, in the order returned. An empty array
        // leaves the list empty.
        string[] SpaceSeparatorSave = NCPlayerPrefs.GetWrittenSaves();
        foreach (string elemOfThisArray in SpaceSeparatorSave)
        {
            FileDialog.PopulateList(NCGUIDialogWindow.DialogModeID.Load, elemOfThisArray);
        }

        FileDialog.gameObject.SetActive(true);
        if (NCConsoleInputModule.JoysticksFound())
        {
            FileDialog.ActivateLast();
        }
        
    }

    /// <summary>
    /// Produces the preview image for a save. It builds the fixed path under persistentDataPath,
    /// deletes any old file, writes a new PNG either by reading the screen at the end of the frame
    /// or by copying a stored per-level image, and schedules SaveShow to wait for the file. Invoke
    /// delays follow scaled game time.
    /// </summary>
    public void SaveClicked()
    {
        string pathsave = string.Empty;
        pathsave = Application.persistentDataPath;
        // The path is built once and reused by SaveShow and every later save.
        if (pendingSaveScreenPath.Equals(string.Empty))
        {
            pendingSaveScreenPath = pathsave + directorySeparator + "PendingSaveScreen";
        }


        // The old file must go first, because SaveShow treats the mere existence of the file as
        // "capture finished" and would otherwise show a stale preview.
        if (File.Exists(pendingSaveScreenPath))
        {
            File.Delete(pendingSaveScreenPath);
        }

        if (PersistentScript.ScreenshotBugPlatform)
        {
            StartCoroutine(ManualScreenshot(pendingSaveScreenPath));
        }
        else
        {
            CopyScreenshotAndroid(pendingSaveScreenPath);
        }
        Invoke("SaveShow", 0.3f);
    }


    string pendingSaveScreenPath = string.Empty;
    public void CopyScreenshot(string path)
    {
    }
    /// <summary>
    /// Instead of reading the screen, writes the stored texture
    /// Resources/MiniScreenshots/&lt;loaded level index&gt; as a PNG. If no such texture exists, no
    /// file is written and SaveShow keeps polling.
    /// </summary>
    public void CopyScreenshotAndroid(string path)
    {

        if (!string.IsNullOrEmpty(path))
        {
            //
            // read from path
            //
            Texture2D inmemtexture = (Texture2D)Resources.Load("MiniScreenshots/" + PersistentScript.GetLoadedLevel().ToString());
            if (inmemtexture)
            {
                byte[] bytes = inmemtexture.EncodeToPNG();
                File.WriteAllBytes(path, bytes);
            }
            inmemtexture = null;
            // The texture reference is dropped first so that unloading can release it.
            Resources.UnloadUnusedAssets();
        }
    }


    /// <summary>
    /// Waiting for the end of the frame lets ReadPixels copy the fully rendered frame. The RGB24
    /// format keeps no alpha, and the temporary texture is destroyed once its PNG bytes exist.
    /// </summary>
    IEnumerator ManualScreenshot(string path)
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        var bytes = tex.EncodeToPNG();
        Destroy(tex);
        File.WriteAllBytes(path, bytes);
    }



    public bool hasSaved(string filePath)
    {
        bool hassaved = File.Exists(filePath);

        return hassaved;
    }

    private static Texture2D loadedTexture = null;
    /// <summary>
    /// Returns null when the file is missing or reading fails. The 2x2 texture is only a
    /// placeholder that LoadImage resizes to the PNG's real dimensions. The result is also kept in
    /// the static loadedTexture, which the next call overwrites.
    /// </summary>
    public static Texture2D LoadPNG(string filePath)
    {

        bool finalCheck = File.Exists(filePath);
        if (!finalCheck)
        {
            return null;
        }

        loadedTexture = null;

        try
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            loadedTexture = new Texture2D(2, 2);
            loadedTexture.LoadImage(fileData);
            return loadedTexture;
        }
        catch
        {
            Debug.LogError("PNG load failed");
            return null;
        }
    }

    /// <summary>
    /// Polls for the pending screenshot. Example: with a capture finished 0.4 s after SaveClicked,
    /// the check at 0.3 s fails and a retry at 0.45 s loads the PNG, switches to save mode and
    /// requests the file panel overlay. The method keeps retrying every 0.15 s until the file
    /// exists.
    /// </summary>
    public void SaveShow()
    {
        if (pendingSaveScreenPath.Equals(string.Empty))
        {
            pendingSaveScreenPath = Application.persistentDataPath + directorySeparator + "PendingSaveScreen";
        }
        if (hasSaved(pendingSaveScreenPath))
        {
            this.lastScreenshotTexture = LoadPNG(pendingSaveScreenPath);

            this.bLoadMode = false;
            LoadAndShowOverlayFromResources("FilePanelOverlay");
        }
        else
        {
            Invoke("SaveShow", 0.15f);
        }
    }
    public static void PlayHoverStatic()
    {
        if (me)
        {
            me.PlayHoverSound();
        }
    }
    public static void PlayClickStatic()
    {
        if (me)
        {
            me.PlayClickSound();
        }
    }
    /// <summary>
    /// The AudioSource is looked up on first use and cached in tS. Without one, hover and click
    /// sounds are silently skipped.
    /// </summary>
    public void PlayHoverSound(){

        if (!tS)
        {
            tS = gameObject.GetComponent<AudioSource>();
        }
        if (tS)
        {
            tS.PlayOneShot(highlight);
        }

    }
    public void PlayClickSound(){
        if (!tS)
        {
            tS = gameObject.GetComponent<AudioSource>();
        }
        if (tS)
        {
            tS.PlayOneShot(click);
        }
    }

    /// <summary>
    /// Prepares the save panel: localized header, Save mode, list refill and the preview from
    /// SaveShow's screenshot.
    /// </summary>
    void PopulateFilePanelForSave(NCGUIDialogWindow FileDialog)
    {

        // When this runs from LateUpdate's asynchronous load, loadingOverlayRequest is still set
        // at this point, so this request returns false without starting another load.
        LoadAndShowOverlayFromResources("FilePanelOverlay");

        if (!FileDialog)
        {
            return;
        }

        string currentLang = GetCurrentLanguage();

        if (currentLang.Equals("DE"))
        {
            FileDialog.ConfigureHeader("Sichern");
        }
        else if (currentLang.Equals("IT"))
        {
            FileDialog.ConfigureHeader("Salva");
        }
        else if (currentLang.Equals("FR"))
        {
            FileDialog.ConfigureHeader("Enregistrer");
        }
        else if (currentLang.Equals("ES"))
        {
            FileDialog.ConfigureHeader("Guardar");
        }
        else
        {
            FileDialog.ConfigureHeader("Save");
        }


        FileDialog.ConfigureMode(NCGUIDialogWindow.DialogModeID.Save);
        FileDialog.ClearModeList(NCGUIDialogWindow.DialogModeID.Save);

        string[] SpaceSeparatorSave = NCPlayerPrefs.GetWrittenSaves();
        foreach (string elemOfThisArray in SpaceSeparatorSave)
        {
            FileDialog.PopulateList(NCGUIDialogWindow.DialogModeID.Save, elemOfThisArray);
        }

        FileDialog.gameObject.SetActive(true);
        // Shows the texture SaveShow loaded, which may be null if the PNG could not be read.
        FileDialog.SetPreview(lastScreenshotTexture);

    }

    /// <summary>
    /// Preview of the most recent save screenshot, also returned by GetLastSnapshotTexture.
    /// </summary>
    Texture2D lastScreenshotTexture = null;
    /// <summary>
    /// Removes the current overlay immediately, without waiting for LateUpdate, before quitting.
    /// </summary>
    internal static void QuitGame()
    {
        if (!me){
            return;
        }
        me.TrashOverlay();
        me.QuitClicked();
    }

    /// <summary>
    /// Clears the "crashedApp" preference, then quits through BackgroundEventsClass.QuitApp on the
    /// object tagged "PersistentTag" when that script exists, or through ApplicationQuit otherwise.
    /// </summary>
    public void QuitClicked()
    {
        GameObject backgroundEventsObj = null;

        if (backgroundEventsObj == null)
        {
            backgroundEventsObj = GameObject.FindGameObjectWithTag("PersistentTag");
        }

        PlayerPrefs.SetInt("crashedApp", 0);
        if (backgroundEventsObj)
        {
            BackgroundEventsClass theBgScript = backgroundEventsObj.GetComponent<BackgroundEventsClass>();
            if (theBgScript)
            {
                theBgScript.QuitApp();
            }
            else
            {
                ApplicationQuit();
            }
        }
        else
        {
            ApplicationQuit();
        }
    }

    public AudioClip highlight;
    public AudioClip click;
    AudioSource tS;

    /// <summary>
    /// One-shot flag set by the skip button and read by ConsumeSkipClicked.
    /// </summary>
    bool bSkipClicked = false;
    public void SkipClicked()
    {
        bSkipClicked = true;
    }

    /// <summary>
    /// Returns true once per skip click. Before clearing the flag it kills the bubble, consumes any
    /// pending dialogue choice and, on touch platforms, starts the background click timer.
    /// </summary>
    public static bool ConsumeSkipClicked()
    {
        if (me && me.bSkipClicked)
        {
            ClearBubbleSpeak();
            ConsumeChoice();
            if (TouchPlatform)
            {
                BackgroundEventsClass.TouchPlatformClickTimer();
            }
            me.bSkipClicked = false;
            return true;
        }
        return false;
    }


    /// <summary>
    /// The list last shown, compared by reference: passing the same list object again does not
    /// rebuild the choices, but a new list with identical contents does.
    /// </summary>
    static List<KeyValuePair<int, string>> lastChoiceList = null;
    /// <summary>
    /// Rebuilds the dialogue choices, with each pair's Value as the label and its Key as the id
    /// returned on pick. It then kills any bubble so the choices are not covered and shows the
    /// dialogue base.
    /// </summary>
    internal static void PopChoice(List<KeyValuePair<int, string>> nextChoice)
    {
        if (!me) { return; }
    
        if(lastChoiceList == nextChoice)
        {
            return;
        }
        lastChoiceList = nextChoice;
        me.DialogChoices.Clear();

        foreach(KeyValuePair<int,string> anOption in nextChoice)
        {
            me.DialogChoices.Add(anOption.Value, anOption.Key, null, false);
        }

        ClearBubbleSpeak();
        me.DialogueBase.SetActive(true);
    }

    internal static bool ChoiceReady()
    {
        if (!me){ return false; }
        if(!me.DialogChoices){
            return false;
        }
        return me.DialogChoices.PickHappened;
    }

    /// <summary>
    /// Returns the chosen pair and hides the choice list. When there is no instance, no shown list
    /// or no pick, it returns the default pair (0, null). If the picked id matches no entry, the
    /// pick is still consumed and the default is returned, so callers can detect "nothing" by a
    /// null Value.
    /// </summary>
    internal static KeyValuePair<int,string> ConsumeChoice()
    {
        if (!me || lastChoiceList == null)
        {
            return new KeyValuePair<int,string>();
        }

        if(!me.DialogChoices.PickHappened)
        {
            return new KeyValuePair<int,string>();
        }

        int theIntKeyOfCurrentPick = me.DialogChoices.ConsumeLastPick();

        foreach (KeyValuePair<int, string> anOption in lastChoiceList)
        {
            if (anOption.Key == theIntKeyOfCurrentPick)
            {
                //
                // Disable its parent for easy lookup
                //
                me.DialogChoices.gameObject.SetActive(false);

                return anOption;
            }
        }

        return new KeyValuePair<int, string>();
    }


    /// <summary>
    /// Only arms the rebuild. The list is actually cleared and refilled on the next PopInventory
    /// call with a non-empty dictionary.
    /// </summary>
    public static void PrepInventoryForRebuild()
    {
        if (!me){ return; }
        if (!me.bInventoryPrimedForRebuild)
        {
            me.bInventoryPrimedForRebuild = true;
        }
    }

    bool bInventoryPrimedForRebuild = false;
    /// <summary>
    /// Refills the inventory list once per arming. Keys are added in dictionary enumeration order
    /// with ids 0, 1, 2 and so on, and each key's texture as its icon. An empty dictionary returns
    /// early and leaves the arming in place, so the old list stays until items arrive.
    /// </summary>
    internal static void PopInventory(Dictionary<string, Texture2D> inv)
    {
        if (!me) { return; }
        if (!me.InventoryChoices) { return; }
        if (inv.Count < 1) { return; }
        if (me.bInventoryPrimedForRebuild)
        {
            me.InventoryChoices.Clear();
            
            // Example: a rebuild at 10.0 s after level load makes UnhoveredInventoryArea and
            // InventoryTouchToClose ignore events until the level time passes 10.5 s.
            TimeLastInventoryPopped = Time.timeSinceLevelLoad + 0.5f;
            me.bInventoryUnhovered = false;

            if (me.inventoryPicker)
            {
                me.inventoryPicker.SetActive(false);
            }
            

            int indxer = 0;
            Dictionary<string, Texture2D>.KeyCollection TheKeys = inv.Keys;
            foreach (var theKey in TheKeys)
            {
                me.InventoryChoices.Add(theKey, indxer, inv[theKey], true);
                indxer++;
            }
            me.bInventoryPrimedForRebuild = false;
        }
    }


    bool bInventoryHovered = false;
    public void InventoryRegionHover()
    {
        bInventoryHovered = true;
    }

    float softHovercooldown = 1.0f;
    /// <summary>
    /// Soft hovers count as hovers only while softHovercooldown is at least 0.5. LateUpdate raises
    /// it with unscaled time whenever it is below that.
    /// </summary>
    public void InventoryRegionSoftHover()
    {
        if(softHovercooldown < .5f){
            return;
        }
        InventoryRegionHover();
    }
    /// <summary>
    /// Non-consuming check: true for a pending hover, a clear request or an inventory pick. The
    /// flags are left set for the matching Consume methods.
    /// </summary>
    public static bool SomethingHappenedInTheInventory()
    {
        if(!me){
            return false;
        }
        if(me.bInventoryHovered ||
            me.bClearIventorySelect){
            return true;
        }
        if (!me.InventoryChoices){ return false; }
        return me.InventoryChoices.PickHappened;
    }

    internal static bool ConsumeInventoryRegionHovered()
    {
        if(!me){
            return false;
        }
        if(me.bInventoryHovered){
            me.bInventoryHovered = false;
            return true;
        }
        return false;
    }

    bool bInventoryUnhovered = false;
    static float TimeLastInventoryPopped = 0.0f;
    /// <summary>
    /// Counts as leaving the inventory only after the list's grace period and the half-second
    /// rebuild delay have both passed. It also removes the list's hover highlight.
    /// </summary>
    public void UnhoveredInventoryArea()
    {
        if(InventoryChoices && InventoryChoices.OutOfGracePeriod && TimeLastInventoryPopped < Time.timeSinceLevelLoad)
        {
            InventoryChoices.ClearHover();
            bInventoryUnhovered = true;
        }
    }

    /// <summary>
    /// Same gate as UnhoveredInventoryArea, but the hover highlight is left in place.
    /// </summary>
    public void InventoryTouchToClose()
    {
        if (InventoryChoices && InventoryChoices.OutOfGracePeriod && TimeLastInventoryPopped < Time.timeSinceLevelLoad)
        {
            bInventoryUnhovered = true;
        }
    }

    internal static bool ConsumeInventoryRegionUnhovered()
    {
        if (!me)
        {
            return false;
        }
        if (me.bInventoryUnhovered)
        {
            me.bInventoryUnhovered = false;
            return true;
        }
        return false;
    }

    internal static bool InventoryClicked()
    {
        if(!me){
            return false;
        }
        if(!me.InventoryChoices){ return false; }
        return me.InventoryChoices.PickHappened;
    }

    /// <summary>
    /// Defaults to Left when there is no instance or list.
    /// </summary>
    internal static PointerEventData.InputButton InventoryClickedButton()
    {
        if (!me)
        {
            return PointerEventData.InputButton.Left;
        }
        if (!me.InventoryChoices)
        {
            return PointerEventData.InputButton.Left;
        }
        return me.InventoryChoices.LastPickButton();
    }

    internal static string ConsumeInventoryClick()
    {
        if(!me){
            return string.Empty;
        }
        if(!me.InventoryChoices){ return string.Empty; }
        return me.InventoryChoices.ConsumeLastPickString();
    }

    /// <summary>
    /// Inventory component of the object tagged "PersistentTag", found once and reused when the
    /// static inventory is unavailable.
    /// </summary>
    Inventory inventoryCache;
    /// <summary>
    /// Last raw hovered key and its translation. The lookup runs only when the hovered key changes,
    /// and the translated text is reused every frame in between.
    /// </summary>
    string lastMouseOver = string.Empty;
    string mouseOverTranslated = string.Empty;

    /// <summary>
    /// Per-frame processing in a fixed order: reset the overlay cache, advance the transition,
    /// apply a deferred trash, instantiate a queued overlay, update the inventory label, finish an
    /// asynchronous overlay load, then place the picker. Trash must run before the queued
    /// instantiate because LocalInstantiateOverlay refuses while an overlay still exists.
    /// </summary>
    void LateUpdate()
    {
        // 2 marks the overlay state as unknown, so the first isAnyOverlayActive call after this
        // point recomputes it.
        overlayIsActiveCache = 2;

        if(softHovercooldown < .5f){
            softHovercooldown += Time.unscaledDeltaTime;
        }


        //
        // Transition
        //
        if (fTransitionProgress < 1.0f)
        {
            // Unscaled time keeps transitions running while the game is paused. Example: a rate of
            // 2 completes in half a second.
            fTransitionProgress += (Time.unscaledDeltaTime * fTransitionRate);

            float fractionToUseForLerps = fTransitionProgress;
            // Transitions in run the fraction from 1 down to 0, so the same lerp code reveals the
            // scene instead of covering it.
            if (bTransitionOut == false){
                fractionToUseForLerps = 1.0f - fractionToUseForLerps;
            }

            switch (TransitionType)
            {
                case TransitionTypes.clockWipe:
                {
                    if (clockwipe)
                    {
                        clockwipe.fillAmount = fractionToUseForLerps;
                    }
                    break;
                }
                case TransitionTypes.iris:
                {
                    if (iris)
                    {
                        // Example for a transition out: a fraction of 0 gives scale 30, 0.5 gives
                        // 15, and anything at or above about 0.998 hits the 0.05 floor, so the
                        // iris never collapses to zero.
                        float scaleToUse = (1-fractionToUseForLerps) * 30;
                        if (scaleToUse < 0.05f) scaleToUse = 0.05f;
                        iris.transform.localScale = Vector3.one * scaleToUse;
                        if (irisTransitionTarget)
                        {
                            //
                            // This is all to be able to set the iris on the eyeball and not look up Nelly's nose...
                            //
                            Vector3 NellyPositionInCamera = Camera.main.WorldToScreenPoint(irisTransitionTarget.position);
                            NellyPositionInCamera.z = 0f;
                            iris.transform.position = NellyPositionInCamera;
                        }
                    }
                    break;
                }
                case TransitionTypes.fade:
                {
                    if (fade)
                    {
                        Color fadeColour = fade.color;
                        // The colour comes from TransitionColour, with only the alpha animated.
                        fadeColour = TransitionColour;
                        //
                        // Hook in black even when palette and theme disabled
                        //
                        fadeColour.a = fractionToUseForLerps;
                        fade.color = fadeColour;
                    }
                    break;
                }
            }

            // At completion a transition in hides its graphic, while a transition out leaves it
            // covering the screen. Progress is then set to exactly 1.0, which
            // CurrentTransitionOver and TransitionedOut compare against with equality.
            if (fTransitionProgress >= 1.0f)
            {
                switch (TransitionType)
                {
                    case TransitionTypes.clockWipe:
                    {
                        if (clockwipe && (bTransitionOut == false))
                        {
                            clockwipe.gameObject.SetActive(false);
                        }
                        break;
                    }
                    case TransitionTypes.iris:
                    {
                        if (iris && (bTransitionOut == false))
                        {
                            iris.SetActive(false);
                        }
                        break;
                    }
                    case TransitionTypes.fade:
                    {
                        if (fade && (bTransitionOut == false))
                        {
                                fade.gameObject.SetActive(false);
                        }
                        break;
                    }
                }
    
                fTransitionProgress = 1.0f;
            }
        }


        if (bOverlayFlaggedForTrash)
        {
            TrashOverlay();
            bOverlayFlaggedForTrash = false;
            // The game is not unpaused while another overlay is queued or still loading, so time
            // stays frozen between the two overlays.
            if (!queuedOverlay && loadingOverlayRequest == null)
            {
                Unpause();
            }
            currentOverlay = null;
        }

        if (queuedOverlay)
        {
            LocalInstantiateOverlay(queuedOverlay);
            queuedOverlay = null;
        }

        if (InventoryChoices && InventoryText)
        {
            // Hovered inventory key. The label is translated from GeneralInventoryScript when the
            // item can be found, and falls back to the raw key otherwise.
            string crow = InventoryChoices.getLastHovered;

            if (!string.IsNullOrEmpty(crow) && !crow.Equals(lastMouseOver))
            {
                lastMouseOver = crow;
                Dictionary<string, GameObject> invContext = Inventory.GetInventoryStatic();
                if (invContext == null)
                {
                    GameObject potential_persist = null;

                    // The tagged object is only searched while no cache exists; afterwards
                    // potential_persist stays null and the cached component is used.
                    if (inventoryCache == null)
                    {
                        potential_persist = GameObject.FindGameObjectWithTag("PersistentTag");
                    }

                    if (potential_persist != null)
                    {
                        inventoryCache = potential_persist.GetComponent<Inventory>();
                    }
                    if(inventoryCache){
                        invContext = inventoryCache.GetTheInventory();
                    }
                }

                if (invContext != null && invContext.ContainsKey(crow))
                {
                    GameObject theObj = invContext[crow];
                    if(theObj != null){
                        GeneralInventoryScript gi = theObj.GetComponent<GeneralInventoryScript>();
                        if (gi != null) {
                            string transName= gi.GetLocalizedName(languageChanged);
                            if (!string.IsNullOrEmpty(transName))
                            {
                                crow = transName;
                            }
                        }
                    }
                }

                mouseOverTranslated = crow;

            }

            // Without the picker frame the label always follows the hover. With it, the label
            // shows only while the picker is open and is blanked otherwise.
            if (!bUsePickerFrame)
            {
                InventoryText.text = mouseOverTranslated;
            }
            else
            {
                if (inventoryPicker.activeSelf)
                {
                    InventoryText.text = mouseOverTranslated;
                }
                else
                {
                    InventoryText.text = string.Empty;
                }
            }
            }

        // Once the asynchronous load finishes, the prefab is instantiated as an overlay and the
        // request is cleared. A load that produced no asset is simply dropped.
        if (loadingOverlayRequest != null)
        {
            if (loadingOverlayRequest.isDone)
            {
                if (loadingOverlayRequest.asset)
                {
                    LocalOverlayFromPrefabNoReturn((GameObject)loadingOverlayRequest.asset);
                }
                loadingOverlayRequest = null;
            }
        }

        // Keeps the open picker 15 units above the inventory element it was opened for.
        if(invpicktarget && inventoryPicker.activeInHierarchy){
            inventoryPicker.transform.position = invpicktarget.transform.position + (Vector3.up * 15);
            RawImage theRawImage = inventoryPicker.GetComponent<RawImage>();
            if (theRawImage)
            {
                Color c = theRawImage.color;
                c.a = 255;
                theRawImage.color = c;
            }
        }
    }

    public Image clockwipe;
    public GameObject iris;
    public Image fade;
    public enum TransitionTypes
    {
        clockWipe,
        iris,
        fade
    }
    /// <summary>
    /// Reference canvas size that the bar heights are computed against.
    /// </summary>
    const double idealCanvasWidth = 1920;
    const double idealCanvasHeight = 1080;
    static CanvasScaler theCanvasScaler = null;
    /// <summary>
    /// Sizes letterbox bars in canvas units. If the screen is at least 0.05 narrower than 16:9
    /// after the aspect gap is floored to hundredths, it gets top/bottom bars. If it is at least
    /// 0.05 wider, it gets side bars and the scaler matches height. Otherwise all bars are zero.
    /// Example 1024x768: the gap is 0.44, the scale is 1024/1920 = 0.533, the equivalent height is
    /// 576, and (768 - 576) / 2 = 96 pixels, which is 180 units, plus 10 gives bars of 190.
    /// </summary>
    internal static void SetBarHeights()
    {
        if (!me)
        {
            return;
        }

        double theOffsetRequired = 0;
        float iwidthRatio = ((float)Screen.width * 10) / ((float)Screen.height * 10);
        float n = idealRatio - iwidthRatio; // Positive means TV is "Taller" (dark bars at top and bottom), Negative dark bars at left and right
        // Flooring is asymmetric. A gap of 0.059 becomes 0.05 and gets top/bottom bars, but a gap
        // of -0.041 floors to -0.05 and already gets side bars.
        n = Mathf.Floor(n * 100.0f) * 0.01f;
        if (n >= 0.05f) // TV Taller Than 16:9, Top / Bottom Bar Required
        {
            double ratioToResize = ((float)Screen.width) / idealCanvasWidth;
            double equivalentHeightInIdeal = idealCanvasHeight * ratioToResize;
            double unscaledHeight = (double)Screen.height;
            theOffsetRequired = (unscaledHeight - equivalentHeightInIdeal) / 2f;
            theOffsetRequired /= ratioToResize;

            if (me.TopBar && me.BottomBar)
            {
                theOffsetRequired = theOffsetRequired + 10;
                Vector2 barSize = me.TopBar.sizeDelta;
                barSize.y = (float)theOffsetRequired;
                me.TopBar.sizeDelta = barSize;
                me.BottomBar.sizeDelta = barSize;
                // Example 1440x900 (16:10): the gap floors to 0.17, the scale is 0.75, and (900 -
                // 810) / 2 / 0.75 + 10 gives 70-unit bars. The extra bottom bar is enabled with
                // the same size.
                if (Math.Abs(iwidthRatio - sixteenByTen) < 0.05f)
                {
                    if (me.BottomBar2Obj)
                    {
                        me.BottomBar2Obj.SetActive(true);
                    }
                    if (me.BottomBar2)
                    {
                        me.BottomBar2.sizeDelta = barSize;
                    }
                }
            }
            if (me.RightBar && me.LeftBar)
            {
                Vector2 barSize = me.LeftBar.sizeDelta;
                barSize.x = 0;
                me.LeftBar.sizeDelta = barSize;
                me.RightBar.sizeDelta = barSize;
            }
        }
        else if (n <= -0.05f)
        {
            if (theCanvasScaler)
            {
                theCanvasScaler.matchWidthOrHeight = 1.0f;
            }
            // Example 2560x1080: the gap floors to -0.60, the scale is 1, (2560 - 1920) / 2 = 320,
            // plus 15 gives side bars of 335 units.
            double ratioToResize = ((float)Screen.height) / idealCanvasHeight;
            double equivalentWidthInIdeal = idealCanvasWidth * ratioToResize;
            double unscaledWidth = (double)Screen.width;
            theOffsetRequired = (unscaledWidth - equivalentWidthInIdeal) / 2f;
            theOffsetRequired /= ratioToResize;

            if (me.RightBar && me.LeftBar)
            {
                theOffsetRequired = theOffsetRequired + 10.0f; // Stock Bump
                theOffsetRequired = theOffsetRequired + 5f; // DE + Sleep Safe On Low End Device
                Vector2 barSize = me.LeftBar.sizeDelta;
                barSize.x = (float)theOffsetRequired;
                me.LeftBar.sizeDelta = barSize;
                me.RightBar.sizeDelta = barSize;
            }
            if (me.TopBar && me.BottomBar)
            {
                Vector2 barSize = me.TopBar.sizeDelta;
                barSize.y = 0;
                me.TopBar.sizeDelta = barSize;
                me.BottomBar.sizeDelta = barSize;
                if (Math.Abs(iwidthRatio - sixteenByTen) < 0.05f)
                {
                    if (me.BottomBar2Obj)
                    {
                        me.BottomBar2Obj.SetActive(true);
                    }
                    if (me.BottomBar2)
                    {
                        me.BottomBar2.sizeDelta = barSize;
                    }
                }
            }
        }
        else
        {
            if (me.TopBar && me.BottomBar)
            {
                Vector2 barSize = me.TopBar.sizeDelta;
                barSize.y = 0;
                me.TopBar.sizeDelta = barSize;
                me.BottomBar.sizeDelta = barSize;
                if (Math.Abs(iwidthRatio - sixteenByTen) < 0.05f)
                {
                    if (me.BottomBar2Obj)
                    {
                        me.BottomBar2Obj.SetActive(true);
                    }
                    if (me.BottomBar2)
                    {
                        me.BottomBar2.sizeDelta = barSize;
                    }
                }
            }
            if (me.RightBar && me.LeftBar)
            {
                Vector2 barSize = me.LeftBar.sizeDelta;
                barSize.x = 0;
                me.LeftBar.sizeDelta = barSize;
                me.RightBar.sizeDelta = barSize;
            }
        }
    }

    public RectTransform TopBar;
    public RectTransform BottomBar;
    public RectTransform BottomBar2;
    public GameObject BottomBar2Obj;

    public RectTransform LeftBar;
    public RectTransform RightBar;

    public GameObject LoadingIndicator;

    /// <summary>
    /// Mode seen on the previous call. Clean-up depends on the mode being left: leaving Dialogue
    /// for Nothing clears the bubble, leaving Choice hides and empties the choices, and leaving
    /// String clears the bubble.
    /// </summary>
    static Gui.activeMode lastSeenMode = Gui.activeMode.Nothing;
    internal static void ObserveMode(Gui.activeMode currentMode)
    {
        if (!me)
        {
            return;
        }

        if (lastSeenMode != currentMode)
        {
            switch (lastSeenMode)
            {
                case Gui.activeMode.Dialogue:
                    {
                        if (currentMode == Gui.activeMode.Nothing)
                        {
                            ClearBubbleSpeak();
                        }
                        break;
                    }
                case Gui.activeMode.Choice:
                    {
                        me.DialogChoices.gameObject.SetActive(false);
                        me.DialogChoices.Clear();
                        break;
                    }
                case Gui.activeMode.String:
                    {
                        ClearBubbleSpeak();
                        break;
                    }
                case Gui.activeMode.Nothing:
                    {
                        break;
                    }
            }

            lastSeenMode = currentMode;
        }
    }

    public static void DeactivatePullTabLayer()
    {
        me.PullTabPanel.SetActive(false);
    }
    public static void ActivatePullTabLayer()
    {
        me.PullTabPanel.SetActive(true);
    }

    /// <summary>
    /// Overlay removal is deferred. ClearOverlay sets these flags and LateUpdate acts on them. The
    /// flush variant moves the overlay into OverlayLimbo without calling DoOnClose, instead of
    /// destroying it.
    /// </summary>
    static bool bOverlayFlaggedForTrash = false;
    static bool bOverlayFlaggedForFlush = false;

    static GraphicRaycaster theRaycaster;

    /// <summary>
    /// Returns true when the pointer is not over GUI, so game world input may proceed. Without the
    /// picker frame the EventSystem decides. With it, this GUI's raycaster is tested at the mouse
    /// position and any hit blocks. With neither an EventSystem nor the picker frame, the result is
    /// true.
    /// </summary>
    internal static bool HoverFallthrough()
    {
        bool EmergencyFlagForReworkRequired = bUsePickerFrame;

        // Can we fall through to games checks - special dead zone includes collider witdh?
        if (EventSystem.current && !EmergencyFlagForReworkRequired)
        {
            return !EventSystem.current.IsPointerOverGameObject();
        }

        if (EmergencyFlagForReworkRequired)
        {
            // Bypass for hackstamp implementation / legacy input
            List<RaycastResult> results = new List<RaycastResult>();
            PointerEventData theCursorsPosition = new PointerEventData(null);
            theCursorsPosition.position = Input.mousePosition;
            if (theRaycaster)
            {
                theRaycaster.Raycast(theCursorsPosition, results);
            }

            if (results.Count > 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Button requests are dropped while BackgroundEventsClass reports something blocked. Accepted
    /// clicks wait in flags for the consume properties.
    /// </summary>
    bool bHintClicked = false;
    public void HintClicked()
    {
        if (BackgroundEventsClass.AnythingIsBlocked())
        {
            return;
        }
        bHintClicked = true;
    }

    bool bGamePadHelpClicked = false;
    public void ShowGamePadHelp()
    {
        if (BackgroundEventsClass.AnythingIsBlocked())
        {
            return;
        }
        bGamePadHelpClicked = true;
    }

    bool bMapClicked = false;
    public void MapClicked()
    {
        if (BackgroundEventsClass.AnythingIsBlocked())
        {
            return;
        }
        bMapClicked = true;
    }

    /// <summary>
    /// Non-consuming check for any pending hint, map or gamepad-help click.
    /// </summary>
    public static bool CheckButtons()
    {
        if (!me) { return false; }
        return me.bGamePadHelpClicked || me.bHintClicked || me.bMapClicked;
    }

    /// <summary>
    /// Each consume property returns its flag and clears it, so a click is seen by exactly one
    /// reader.
    /// </summary>
    public static bool consumeGamePadHelp
    {
        get
        {
            if (!me) { return false; }
            bool ret = me.bGamePadHelpClicked;
            me.bGamePadHelpClicked = false;
            return ret;
        }
    }
    public static bool consumeHintClick
    {
        get
        {
            if (!me) { return false; }
            bool ret = me.bHintClicked;
            me.bHintClicked = false;
            return ret;
        }
    }

    public static bool consumeMapClick
    {
        get
        {
            if (!me) { return false; }
            bool ret = me.bMapClicked;
            me.bMapClicked = false;
            return ret;
        }
    }

    public Button hintButton;

    internal static void EnableHintButton()
    {
        if (!me) { return; }
        if (me.hintButton)
        {
            me.hintButton.interactable = true;
        }
    }

    public static void EnableMap()
    {
        if (!me) { return; }
        if (me.MapButton)
        {
            me.MapButton.SetActive(true);
        }
    }

    public static void DisableMap()
    {
        if (!me) { return; }
        if (me.MapButton)
        {
            me.MapButton.SetActive(false);
        }
    }

    public RectTransform ClickableOverlayRoot;

    NCGUIOverlay currentOverlay;
    public RectTransform OverlayBackButton;

    public GameObject OverlayHintImage;

    public static bool InstantiateOverlay(NCGUIOverlay g)
    {
        if (!me)
        {
            return false;
        }
        return me.LocalInstantiateOverlay(g);
    }

    /// <summary>
    /// Prefabs without an NCGUIOverlay component are ignored.
    /// </summary>
    public void LocalOverlayFromPrefabNoReturn(GameObject g)
    {
        NCGUIOverlay possibleOverlay = g.GetComponent<NCGUIOverlay>();
        if (possibleOverlay)
        {
            LocalInstantiateOverlay(possibleOverlay);
        }
    }

    public delegate void OverlayCallback();

    /// <summary>
    /// Shows one overlay at a time and returns false while another exists. The clone is parented to
    /// the clickable root with unit scale and zero position, the back button and selectors are
    /// raised above it, any pending close callback is attached to it, and file dialogs are filled
    /// in load or save mode.
    /// </summary>
    public bool LocalInstantiateOverlay(NCGUIOverlay g)
    {
        if (currentOverlay)
        {
            return false;
        }

        GameObject genericPersist = GameObject.FindGameObjectWithTag("PersistentTag");
        if (genericPersist != null)
        {
            Gui guiScript = genericPersist.GetComponent<Gui>();
            if (guiScript)
            {
                guiScript.ChangeToRegularCursor();
            }
        }

        SetEmptyMouseOverString();

        // Cancels any pending trash so the next LateUpdate does not remove the overlay being
        // created.
        bOverlayFlaggedForTrash = false;

        GameObject o = (GameObject)GameObject.Instantiate(g.gameObject);
        if (o)
        {
            // Instantiate appends "(Clone)". Restoring the prefab name lets code match overlays by
            // name, as PurgeOverlayLimboInv does.
            o.name = g.gameObject.name;

            if (ClickableOverlayRoot)
            {
                ClickableOverlayRoot.gameObject.SetActive(true);
            }
            o.transform.SetParent(ClickableOverlayRoot);

            o.transform.localScale = Vector3.one;
            o.transform.localPosition = Vector3.zero;

            currentOverlay = o.GetComponent<NCGUIOverlay>();

            // Later siblings draw on top, so this order leaves the exit picker above the gamepad
            // selector, and both above the back button and the overlay.
            OverlayBackButton.SetParent(ClickableOverlayRoot);
            OverlayBackButton.transform.SetAsLastSibling();

            if (gamePadSelector)
            {
                gamePadSelector.transform.SetAsLastSibling();

            }

            if (exitPicker)
            {
                exitPicker.transform.SetAsLastSibling();

            }

            if (currentOverlay)
            {
                // The callback given to LoadAndShowOverlayFromResources is handed over and
                // cleared, so no later overlay inherits it.
                currentOverlay.CloseCallback = pendingCallback;
                pendingCallback = null;
            }

            if(OverlayBackButton && !currentOverlay.NoBackButton){
                OverlayBackButton.gameObject.SetActive(true);
                if (NCConsoleInputModule.JoysticksFound())
                {
                    // With a joystick connected, the back button gets initial focus so the overlay
                    // can be dismissed without a pointer.
                    EventSystem.current.SetSelectedGameObject(OverlayBackButton.gameObject);
                }
            }
            o.SetActive(true);

            //
            // Here or elsewhere if use
            //
            NCGUIDialogWindow FileDialog = o.GetComponent<NCGUIDialogWindow>();
            if (FileDialog)
            {
                if (bLoadMode)
                {
                    PopulateFilePanelForLoad(FileDialog);
                }
                else
                {
                    PopulateFilePanelForSave(FileDialog);
                }
            }
            return true;
        }
        return false;
    }

    public static void TrashTheOverlay()
    {
        if (me)
        {
            me.TrashOverlay();
        }
    }

    static OverlayCallback pendingCallback = null;
    /// <summary>
    /// Removes the current overlay and resumes time unless another overlay is queued or loading. On
    /// touch platforms it first starts the background click timer, and it always blanks the hotspot
    /// text.
    /// </summary>
    public void TrashOverlay()
    {
        if (TouchPlatform)
        {
            BackgroundEventsClass.TouchPlatformClickTimer();
        }
        
        SetMouseOverStringHotspot(string.Empty);

        // The clickable root stays visible while an asynchronous load is pending, so the incoming
        // overlay has somewhere to appear.
        if (ClickableOverlayRoot && ClickableOverlayRoot.gameObject && me != null && me.loadingOverlayRequest == null)
        {
            if (ClickableOverlayRoot.gameObject.activeSelf)
            {
                ClickableOverlayRoot.gameObject.SetActive(false);
            }
        }

        if (OverlayBackButton && OverlayBackButton.gameObject.activeSelf)
        {
            OverlayBackButton.gameObject.SetActive(false);
            if (NCConsoleInputModule.JoysticksFound())
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        if (currentOverlay)
        {
            // Flush mode parks the overlay in OverlayLimbo without calling DoOnClose;
            // PurgeOverlayLimbo or PurgeOverlayLimboInv destroy it later.
            if (bOverlayFlaggedForFlush)
            {
                currentOverlay.transform.SetParent(OverlayLimbo);
                currentOverlay = null;
                if (!queuedOverlay && loadingOverlayRequest == null)
                {
                    PauseGame(false);
                }
                bOverlayFlaggedForFlush = false;
            }
            else
            {
                currentOverlay.DoOnClose();
                GameObject.Destroy(currentOverlay.gameObject);
                currentOverlay = null;

                // On mobile, assets released with the destroyed overlay are unloaded and memory is
                // collected right away.
                if (MobilePlatform)
                {
                    Resources.UnloadUnusedAssets();
                    GC.Collect();
                }
                if (!queuedOverlay && loadingOverlayRequest == null)
                {
                    PauseGame(false);
                }
            }
        }
    }

    /// <summary>
    /// Only flags the overlay; the removal happens in the next LateUpdate.
    /// </summary>
    public static void ClearOverlay(bool flush = false)
    {
        if (!me)
        {
            return;
        }

        bOverlayFlaggedForTrash = true;
        bOverlayFlaggedForFlush = flush;

        SetMouseOverStringHotspot(string.Empty);
    }

    /// <summary>
    /// Single slot. A second QueueOverlay before LateUpdate replaces the first, and LateUpdate
    /// instantiates whatever is here after any trash.
    /// </summary>
    NCGUIOverlay queuedOverlay;
    static internal void QueueOverlay(NCGUIOverlay q)
    {
        if (!me)
        {
            return;
        }
        me.queuedOverlay = q;
    }

    public void DebugAddInventoryItemByName(string s)
    {
        Inventory.StaticAddObjectByName(s, false);
    }

    ResourceRequest loadingOverlayRequest;

    /// <summary>
    /// Starts an asynchronous load of "GUI/Overlays/" + p, for example "PauseMenuOverlay" becomes
    /// "GUI/Overlays/PauseMenuOverlay". It returns false when there is no instance or a load is
    /// already running. An existing overlay is flagged for trash. While level 33 is loaded, the ray
    /// of the VCLightScript on the object named "Light" is also deactivated.
    /// </summary>
    static internal bool LoadAndShowOverlayFromResources(string p, OverlayCallback optionalOverlayCallback = null)
    {
        if (!me){
            return false;
        }
        if(me.loadingOverlayRequest != null){
            return false;
        }

        if (me.currentOverlay)
        {
            bOverlayFlaggedForTrash = true;
        }

        pendingCallback = optionalOverlayCallback;
        p = "GUI/Overlays/" + p;

        me.loadingOverlayRequest = Resources.LoadAsync(p);

        if (PersistentScript.GetLoadedLevel() == 33)
        {
            GameObject vconAlfalightObj = GameObject.Find("Light");
            if (vconAlfalightObj)
            {
                VCLightScript alfaLight = vconAlfalightObj.GetComponent<VCLightScript>();
                if (alfaLight)
                {
                    alfaLight.DeactivateRay();
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Switches between a time scale of 0 and 1, so unpausing also discards any other time scale
    /// that was set.
    /// </summary>
    public void PauseGame(bool pause)
    {
        if (pause)
        {
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }
    public static void PauseGameStatic()
    {
        if (me)
        {
            me.MenuPauseGame();
        }
    }
    /// <summary>
    /// Opens the pause menu. It does nothing while BackgroundEventsClass reports a block or while
    /// Gui is in any mode other than Nothing. Otherwise it restores the cursor, switches to paused
    /// sound, freezes time and requests the pause overlay. The load still completes because
    /// LateUpdate runs while the time scale is 0.
    /// </summary>
    public void MenuPauseGame()
    {
        if (BackgroundEventsClass.AnythingIsBlocked())
        {
            return;
        }

        GameObject GuiObject = GameObject.Find("PersistentSettings");
        if (GuiObject != null)
        {
            Gui theGuiScript = GuiObject.GetComponent<Gui>();
            if (theGuiScript != null)
            {
                // Block pause screen if nelly is talking or we are in text mode
                if (theGuiScript.GetActiveMode() != Gui.activeMode.Nothing)
                {
                    return;
                }
                // If there is something being displayed, stop it first
                if (theGuiScript.GetActiveMode() != Gui.activeMode.Nothing)
                {
                    theGuiScript.StopDisplayOfAnything();
                }
                // Get rid of any open tutorials
                theGuiScript.HideTutorialNote();
                // Restore regular cursor
                theGuiScript.ChangeToRegularCursor();

                theGuiScript.ShowCursor();
            }

            PersistentScript theGo = GuiObject.GetComponent<PersistentScript>();
            if(theGo){
                theGo.SwitchToPausedSound();
            }
        }
        PauseGame(true);
        LoadAndShowOverlayFromResources("PauseMenuOverlay");
    }

    internal static void Pause()
    {
        if (!me){
            return;
        }
        me.PauseGame(true);
    }

    internal static void Unpause()
    {
        if (!me) { return; }
        me.PauseGame(false);
    }

    
    internal static void DisableOverlayBackButton()
    {
        if (!me) { return; }

        if (me.OverlayBackButton)
        {
            me.OverlayBackButton.gameObject.SetActive(false);
        }
    }

    public GameObject OverlayHintPrototype;
    static bool movedHintSign;
    /// <summary>
    /// On 16:10 screens the hint image is moved down by 5% of the screen height, for example 45
    /// pixels on 1440x900. The static movedHintSign limits this to once for the life of the
    /// process.
    /// </summary>
    internal static void ShowOverlayHint()
    {
        if (!me) { return; }

        if (me.OverlayHintImage)
        {
            float fScreenheight = Screen.height;
            if (!movedHintSign && Math.Abs(Screen.width / fScreenheight - sixteenByTen) < 0.05f)
            {
                movedHintSign = true;
                float distanceToMove = 0.05f * fScreenheight;
                me.OverlayHintImage.transform.position = me.OverlayHintImage.transform.position - new Vector3(0, distanceToMove, 0);
            }
            me.OverlayHintImage.SetActive(true);
        }
    }

    internal static void UnshowOverlayHint()
    {
        if (!me) { return; }
        if (me.OverlayHintImage)
        {
            me.OverlayHintImage.SetActive(false);
        }
    }

    internal static void TriggerLoadGameMenu()
    {
        if (!me) { return; }
        me.LoadClicked();
    }

    internal static Texture2D GetLastSnapshotTexture()
    {
        if (!me) { return null; }
        return me.lastScreenshotTexture;
    }

    /// <summary>
    /// Reads `me` without a check, so it needs a live instance.
    /// </summary>
    public static void ActivateFadeBlack()
    {
        if (me.fade)
        {
            me.fade.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Screen point the iris centres on during LateUpdate. When null the iris keeps its position.
    /// </summary>
    Transform irisTransitionTarget = null;
    public static void SetIrisTransitionTarget(Transform t)
    {
        if (!me) { return; }
        me.irisTransitionTarget = t;
    }

    /// <summary>
    /// StartTransition resets this to black, even when it then rejects the request, so
    /// OverrideTransitionTargetColour only affects a transition when it is called after
    /// StartTransition.
    /// </summary>
    static Color TransitionColour = Color.black;
    public static void OverrideTransitionTargetColour(Color to)
    {
        TransitionColour = to;
    }

    static TransitionTypes TransitionType = TransitionTypes.clockWipe;
    /// <summary>
    /// Starts a screen transition. Requests are refused while one is still running. A positive rate
    /// resets progress, stores the direction and type, and activates the chosen graphic with its
    /// starting state, after which LateUpdate animates it.
    /// </summary>
    public static void StartTransition(TransitionTypes tt, float rate, bool fadeOut)
    {
        TransitionColour = Color.black;
        if (!me)
        {
            return;
        }

        // Reject a command that might disrupt a transition in progress by it never completing.
        if (fTransitionProgress < 1.0f)
        {
            return;
        }

        if (rate > 0)
        {
            fTransitionProgress = 0.0f;
            fTransitionRate = rate;
            bTransitionOut = fadeOut;
            TransitionType = tt;
            switch (TransitionType)
            {
                case TransitionTypes.clockWipe:
                    {
                        if (me.clockwipe)
                        {
                            me.clockwipe.gameObject.SetActive(true);
                            if (bTransitionOut)
                            {
                                // A transition out fills clockwise from empty, and a transition in
                                // empties anticlockwise from full. LateUpdate then sets fillAmount
                                // from the progress fraction.
                                me.clockwipe.fillAmount = 0;
                                me.clockwipe.fillClockwise = true;
                                me.clockwipe.SetAllDirty();
                            }
                            else
                            {
                                me.clockwipe.fillAmount = 1;
                                me.clockwipe.fillClockwise = false;
                                me.clockwipe.SetAllDirty();
                            }
                        }
                        break;
                    }
                case TransitionTypes.iris:
                    {
                        if (me.iris)
                        {
                            me.iris.gameObject.SetActive(true);
                        }
                        break;
                    }
                case TransitionTypes.fade:
                    {
                        if (me.fade)
                        {
                            me.fade.gameObject.SetActive(true);
                        }
                        break;
                    }
            }
        }
        else
        {
            switch (TransitionType)
            {
                case TransitionTypes.clockWipe:
                {
                    if (fadeOut)
                    {
                        me.clockwipe.gameObject.SetActive(true);
                        me.clockwipe.fillAmount = 1;
                        me.clockwipe.SetAllDirty();
                        fTransitionProgress = 1.0f;
                    }
                    else
                    {
                        me.clockwipe.gameObject.SetActive(false);
                        fTransitionProgress = 1.0f;
                    }
                    break;
                }
                case TransitionTypes.iris:
                {
                    if (fadeOut)
                    {
                        me.iris.SetActive(true);
                    }
                    else
                    {
                        me.iris.SetActive(false);
                    }
                    break;
                }
                case TransitionTypes.fade:
                {
                    if (fadeOut)
                    {
                        me.fade.gameObject.SetActive(true);
                    }
                    else
                    {
                        me.fade.gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Empties the list immediately; the entries return on the next PopInventory call, which
    /// RebuildInventory arms.
    /// </summary>
    internal static void RebuildInventoryNow()
    {
        if (me)
        {
            me.InventoryChoices.Clear();
            me.RebuildInventory();
        }
    }

    /// <summary>
    /// Shared transition state. A progress of exactly 1.0 means idle, which is also the starting
    /// value, so no transition runs before the first StartTransition.
    /// </summary>
    static float fTransitionRate = 1.0f;
    static bool bTransitionOut = true;
    static float fTransitionProgress = 1.0f;

    public static bool CurrentTransitionOver()
    {
        if (!me) { return true; }
        if (fTransitionProgress == 1.0f)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// True once a finished transition last went out, meaning the screen is covered. Also true when
    /// there is no instance.
    /// </summary>
    public static bool TransitionedOut()
    {
        if (!me) { return true; }

        if (fTransitionProgress == 1.0f && bTransitionOut == true)
        {
            return true;
        }

        return false;
    }

    public void DebugClockTranstionOut()
    {
        GameObject NellyObj = GameObject.Find("Nelly");
        if (NellyObj)
        {
            SetIrisTransitionTarget(NellyObj.transform);
        }

        StartTransition(TransitionTypes.iris, 1, true);
    }

    public void DebugClockTranstionIn()
    {
        SetIrisTransitionTarget(null);
        StartTransition(TransitionTypes.iris, 1, false);
    }

    public void DebugTimeScaleChange(float value)
    {
        Time.timeScale = value;
    }

    /// <summary>
    /// Authored alpha of the overlay root image, captured in Start.
    /// </summary>
    static float overlayBackgroundBaseAlpha = 0.0f;
    /// <summary>
    /// Tints the overlay background fully opaque; the sibling method below makes it fully
    /// transparent, and the reset method restores black at the captured alpha.
    /// </summary>
    internal static void SetOverlayBackgroundColour(Color bc)
    {
        if (!me) { return; }
        if (me.ClickableOverlayRoot)
        {
            Image theRootImage = me.ClickableOverlayRoot.GetComponent<Image>();
            if (theRootImage)
            {
                bc.a = 1.0f;
                theRootImage.color = bc;
                theRootImage.SetAllDirty();
            }
        }
    }
    internal static void SetOverlayBackgroundColourInvisible(Color bc)
    {
        if (!me) { return; }
        if (me.ClickableOverlayRoot)
        {
            Image theRootImage = me.ClickableOverlayRoot.GetComponent<Image>();
            if (theRootImage)
            {
                bc.a = 0.0f;
                theRootImage.color = bc;
                theRootImage.SetAllDirty();
            }
        }
    }
    internal static void ResetOverlayBackgroundColour()
    {
        if (!me) { return; }
        if (me.ClickableOverlayRoot)
        {
            Image theRootImage = me.ClickableOverlayRoot.GetComponent<Image>();
            if (theRootImage)
            {
                Color bc = Color.black;
                bc.a = overlayBackgroundBaseAlpha;
                theRootImage.color = bc;
                theRootImage.SetAllDirty();
            }
        }
    }

    public void DebugLoadSequenceFromResources(string o)
    {
        SequenceManager.StreamAndSpawnSequence(o, true);
    }

    public void OnActive()
    {
        RefereshEventSystems();
    }

    /// <summary>
    /// Turns each EventSystem and TouchInputModule in children off and on again to reinitialise
    /// them. For StandaloneInputModules, touch and mobile platforms enable only those whose type
    /// name lacks "InControl" and deactivate the "InControl" object, while other platforms enable
    /// only those whose type name contains it.
    /// </summary>
    void RefereshEventSystems()
    {
        EventSystem[] x = GetComponentsInChildren<EventSystem>();
        foreach (EventSystem e in x)
        {
            e.enabled = false;
            e.enabled = true;
        }

        TouchInputModule[] m = GetComponentsInChildren<TouchInputModule>();
        foreach (TouchInputModule t in m)
        {
            t.enabled = false;
            t.enabled = true;
        }

        StandaloneInputModule[] p = GetComponentsInChildren<StandaloneInputModule>();
        foreach (StandaloneInputModule s in p)
        {
            s.enabled = false;
            if (TouchPlatform || MobilePlatform)
            {

                if (!s.GetType().ToString().Contains("InControl"))
                {
                    s.enabled = true;
                }
                GameObject inCprefab = GameObject.Find("InControl");
                if(inCprefab && inCprefab.activeSelf){
                    inCprefab.SetActive(false);
                }
            }
            else
            {
                if (s.GetType().ToString().Contains("InControl")){
                    s.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Marks every active child Image for rebuild. Inactive ones are not returned by
    /// GetComponentsInChildren with its default arguments.
    /// </summary>
    public void FullLayoutReset()
    {
        Image[] ims = GetComponentsInChildren<Image>();
        foreach (Image theIM in ims)
        {
            theIM.SetAllDirty();
        }
    }

    /// <summary>
    /// Falls back to 1.0 without an instance, and otherwise returns the inspector value
    /// speakFadeInTime.
    /// </summary>
    public static float speakFadeInRate
    {
        get
        {
            if (!me)
            {
                return 1.0f;
            }

            return me.speakFadeInTime;
        }
    }

    public float speakFadeInTime = 0.1f;

    bool bClearIventorySelect = false;
    public void ClearInventorySelection()
    {
        bClearIventorySelect = true;
    }

    /// <summary>
    /// Read-and-clear for the clear request set by ClearInventorySelection.
    /// </summary>
    public static bool ConsumeInventoryClear
    {
        get
        {
            if (!me)
            {
                return false;
            }
            if (me.bClearIventorySelect)
            {
                me.bClearIventorySelect = false;
                return true;
            }
            return false;
        }
    }
    public static bool bUsePickerFrame = false;

    public void DebugEnableInventoryPicker()
    {
        bUsePickerFrame = true;
    }

    public GameObject inventoryPicker;
    public GameObject exitPicker;
    public GameObject gamePadSelector;

    /// <summary>
    /// Clears the hover, arms the next PopInventory rebuild and flags a hover so
    /// SomethingHappenedInTheInventory reports true. On the level with index 1 it also removes the
    /// inventory tutorial popup from limbo.
    /// </summary>
    public void RebuildInventory()
    {
        
        if(InventoryChoices){
            InventoryChoices.ClearHover();
        }

        PrepInventoryForRebuild();
        bInventoryHovered = true;

        if (PersistentScript.GetLoadedLevel() == 1)
        {
            PurgeOverlayLimboInv();
        }
    }

    /// <summary>
    /// Inventory element the picker was opened for. It is cleared once a hand or spy action is
    /// forwarded to it.
    /// </summary>
    static NCGUIGenericUIListElement invpicktarget = null;
    /// <summary>
    /// Closes the picker and forwards a hand action. While an overlay is active and an overlay
    /// hotspot registered itself through OverLayPickerHijack, that hotspot gets it; otherwise the
    /// picked element receives a left click.
    /// </summary>
    public void InvPickerHand()
    {
        
        if (inventoryPicker)
        {
            inventoryPicker.SetActive(false);
        }
        if (isAnyOverlayActive() && pickerHotspot)
        {
            pickerHotspot.HandClicked();
        }
        else
        {
            if ( invpicktarget)
            {
                invpicktarget.WasClicked(PointerEventData.InputButton.Left);
                invpicktarget = null;
            }
        }
    }

    /// <summary>
    /// Same routing as InvPickerHand, sending a spy action or a right click.
    /// </summary>
    public void InvPickerSpy()
    {
        if (inventoryPicker)
        {
            inventoryPicker.SetActive(false);
        }
        if (isAnyOverlayActive() && pickerHotspot)
        {
            pickerHotspot.SpyClicked();
        }
        else
        {
            if (invpicktarget)
            {
                invpicktarget.WasClicked(PointerEventData.InputButton.Right);
                invpicktarget = null;
            }
        }
    }

    /// <summary>
    /// Opens the picker for an element; LateUpdate then keeps the picker positioned above it.
    /// </summary>
    internal static void InventoryElemPicked(NCGUIGenericUIListElement e)
    {
        
        if (me.inventoryPicker)
        {
            me.inventoryPicker.SetActive(true);
            invpicktarget = e;
            me.inventoryPicker.transform.SetParent(me.inventoryPicker.transform.parent);
        }
    }

    public static bool ConsumeReturnToInventoryDirective()
    {
        return false;
    }

    /// <summary>
    /// Per-frame cache for isAnyOverlayActive: 2 is unknown, 1 is active, 0 is inactive.
    /// </summary>
    static int overlayIsActiveCache;
    
    /// <summary>
    /// Computes once per frame whether an overlay exists, is queued or is loading, then answers
    /// from the cache until LateUpdate resets it. Example: if the first call in a frame returns
    /// false and an overlay is queued later in that frame, calls return false until the next
    /// LateUpdate.
    /// </summary>
    public static bool isAnyOverlayActive()
    {
        // Small Win
        if (overlayIsActiveCache == 2)
        {
            if (me)
            {
                if (me.currentOverlay || me.queuedOverlay || me.loadingOverlayRequest != null)
                {
                    overlayIsActiveCache = 1;
                    return true;
                }
            }
            overlayIsActiveCache = 0;
            return false;
        }
        else if (overlayIsActiveCache == 1)
        {
            return true;
        }
        else if (overlayIsActiveCache == 0)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Copied from PersistentScript in Start.
    /// </summary>
    static bool TouchPlatform = false;
    static bool MobilePlatform = false;
    public static void SetItemPreview(Sprite s)
    {
        if (!me)
        {
            return;
        }
        if (me.ItemPreview)
        {
            me.ItemPreview.sprite = s;
            me.ItemPreview.enabled = true;
        }
    }
    public static void ClearItemPreview()
    {
        if (!me)
        {
            return;
        }
        if (me.ItemPreview)
        {
            me.ItemPreview.enabled = false;
            me.ItemPreview.sprite = null;
        }
    }

    internal static GameObject CloneExitPicker()
    {
        if (!me){
            return null;
        }
        return GameObject.Instantiate(me.exitPicker);
    }

    internal static GameObject ClonePicker()
    {
        if(!me){
            return null;
        }
        return GameObject.Instantiate(me.inventoryPicker);
    }

    internal static GameObject CloneGamePadSelector()
    {
        
        if (!me)
        {
            return null;
        }
        return GameObject.Instantiate(me.gamePadSelector);
    }

    public Image ItemPreview;
    NCGUIOverlayHotspot pickerHotspot = null;
    /// <summary>
    /// Registers the overlay hotspot that picker hand and spy actions go to while an overlay is
    /// active.
    /// </summary>
    static internal void OverLayPickerHijack(NCGUIOverlayHotspot hsp)
    {
        if (!me) { return; }
        me.pickerHotspot = hsp;
    }

    public NCGUIPullTabPanel inventoryPanel;
    public GameObject PullTabPanel;

    public void HideInventoryNow()
    {
        if (inventoryPanel)
        {
            inventoryPanel.ClearLock();
            if (inventoryPicker)
            {
                inventoryPicker.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Acts only when the visibility actually changes. Hiding the tabs also sets
    /// NCGUIPullTabPanel.SuppressSceneInputLocks, and showing them clears it.
    /// </summary>
    public static void SetPullTabsActiveState(bool visible)
    {
        if (me && me.PullTabPanel && (me.PullTabPanel.activeSelf) != visible)
        {
            me.PullTabPanel.SetActive(visible);
            NCGUIPullTabPanel.SuppressSceneInputLocks = !visible;
        }
    }

    public static void WideMode()
    {
    }

    /// <summary>
    /// Both note methods need all four note objects assigned.
    /// </summary>
    public static void ActivateNotes()
    {
        if (!me){
            return;
        }

        me.Note1.SetActive(true);
        me.Note2.SetActive(true);
        me.Note3.SetActive(true);
        me.Note4.SetActive(true);
    }

    public static void DeActivateNotes()
    {
        if (!me){
            return;
        }
        me.Note1.SetActive(false);
        me.Note2.SetActive(false);
        me.Note3.SetActive(false);
        me.Note4.SetActive(false);
    }

    public static void ClearPicker()
    {
        if (me.inventoryPicker)
        {
            me.inventoryPicker.gameObject.SetActive(false);
        }
    }

    public Text SubtitleLine;
    public GameObject Note1;
    public GameObject Note2;
    public GameObject Note3;
    public GameObject Note4;

    /// <summary>
    /// A queued subtitle: its text and the seconds it stays on screen.
    /// </summary>
    struct PendingSubtitle
    {
        public string content;
        public float showfor;
    }

    static List<PendingSubtitle> pendingSubtitles = new List<PendingSubtitle>();

    /// <summary>
    /// The line counts as busy while its text is non-empty. A busy line queues the new entry; an
    /// idle one shows it and schedules SubtitleUpdate. Example: three 8-second pushes show at 0, 8
    /// and 16 seconds of game time, and the line is cleared at 24, because Invoke follows scaled
    /// time.
    /// </summary>
    public static void PushSubtitleLine(string content, float seconds)
    {
        if (!me){
            return;
        }
        if (!me.SubtitleLine){
            return;
        }

        if (me.SubtitleLine.text.Length > 0)
        {
            PendingSubtitle p = new PendingSubtitle();
            p.content = content;
            p.showfor = seconds;

            pendingSubtitles.Add(p);
        }
        else
        {
            me.SubtitleLine.text = content;
            me.SubtitleLine.gameObject.SetActive(true);
            me.Invoke("SubtitleUpdate", seconds);
        }
    }

    /// <summary>
    /// Clears the shown line and the queue, cancels the pending timer and hides the notes.
    /// </summary>
    public static void PurgeSubtitles()
    {
        if(!me){
            return;
        }
        if(me.SubtitleLine){
            me.SubtitleLine.text = string.Empty;
            me.SubtitleLine.gameObject.SetActive(false);
        }
        pendingSubtitles.Clear();
        me.CancelInvoke("SubtitleUpdate");

        NCGUI.DeActivateNotes();
    }

    /// <summary>
    /// Each timer tick shows the oldest queued subtitle and reschedules itself with that entry's
    /// duration. When the queue is empty it blanks and hides the line, which lets the next push
    /// display at once.
    /// </summary>
    void SubtitleUpdate(){
        if (!me){
            return;
        }
        if(pendingSubtitles.Count > 0){
            PendingSubtitle p = pendingSubtitles[0];
            pendingSubtitles.RemoveAt(0);
            
            me.SubtitleLine.text = p.content;
            me.SubtitleLine.gameObject.SetActive(true);
            me.Invoke("SubtitleUpdate", p.showfor);
        }
        else{
            me.SubtitleLine.text = string.Empty;
            me.SubtitleLine.gameObject.SetActive(false);
        }
    }

    public void DebugSubtitles()
    {
        PurgeSubtitles();
        PushSubtitleLine("Subtitles can display for a number of seconds", 8.0f);
        PushSubtitleLine("They are updated via an invoke", 8.0f);
        PushSubtitleLine("And stored in a static list on NCGUI", 8.0f);
    }


    public Text SubtitleSpokenLine;
    public GameObject SubtitleSpokenObject;
    public GameObject SubtitleSpokenSmallObject;
    public GameObject SubtitleSpokenLargeObject;
    public Transform OverlayLimbo;
    

    struct PendingSpokenSubtitle
    {
        public string content;
        public float showfor;
    }

    /// <summary>
    /// First-in-first-out queue for spoken subtitles, drained by SubtitleSpokenUpdate.
    /// </summary>
    static List<PendingSpokenSubtitle> pendingSpokenSubtitles = new List<PendingSpokenSubtitle>();

    /// <summary>
    /// Same queuing as PushSubtitleLine. The content "..." shows the small indicator object instead
    /// of the large text line.
    /// </summary>
    public static void PushSpokenSubtitleLine(string content, float seconds)
    {
        if (!me)
        {
            return;
        }
        if (!me.SubtitleSpokenLine)
        {
            return;
        }

        if (me.SubtitleSpokenLine.text.Length > 0)
        {
            PendingSpokenSubtitle p = new PendingSpokenSubtitle();
            p.content = content;
            p.showfor = seconds;

            pendingSpokenSubtitles.Add(p);
        }
        else
        {
            if (content.Equals("..."))
            {
                me.SubtitleSpokenObject.SetActive(true);
                me.SubtitleSpokenLine.gameObject.SetActive(false);
                me.SubtitleSpokenLargeObject.SetActive(false);
                me.SubtitleSpokenSmallObject.SetActive(true);
            }
            else
            {
                me.SubtitleSpokenObject.SetActive(true);
                me.SubtitleSpokenLine.text = content;
                me.SubtitleSpokenSmallObject.SetActive(false);
                me.SubtitleSpokenLargeObject.SetActive(true);
                me.SubtitleSpokenLine.gameObject.SetActive(true);
            }
            me.Invoke("SubtitleSpokenUpdate", seconds);
        }
    }

    /// <summary>
    /// Also needs the small, large and container objects assigned whenever the spoken line exists.
    /// </summary>
    public static void PurgeSpokenSubtitles()
    {
        if (!me)
        {
            return;
        }
        if (me.SubtitleSpokenLine)
        {
            me.SubtitleSpokenLine.text = string.Empty;
            me.SubtitleSpokenLine.gameObject.SetActive(false);
            me.SubtitleSpokenSmallObject.SetActive(false);
            me.SubtitleSpokenLargeObject.SetActive(false);
            me.SubtitleSpokenObject.SetActive(false);
        }
        pendingSpokenSubtitles.Clear();
        me.CancelInvoke("SubtitleSpokenUpdate");

        NCGUI.DeActivateNotes();
    }

    /// <summary>
    /// Dequeues the next spoken line and chooses the small indicator for "..." or the large text
    /// line for anything else. With the queue empty it hides everything.
    /// </summary>
    void SubtitleSpokenUpdate()
    {
        if (!me)
        {
            return;
        }
        if (pendingSpokenSubtitles.Count > 0)
        {
            PendingSpokenSubtitle p = pendingSpokenSubtitles[0];
            pendingSpokenSubtitles.RemoveAt(0);

            me.SubtitleSpokenLine.text = p.content;

            if (p.content.Equals("..."))
            {
                me.SubtitleSpokenSmallObject.SetActive(true);
                me.SubtitleSpokenLargeObject.SetActive(false);
                me.SubtitleSpokenLine.gameObject.SetActive(false);
                me.SubtitleSpokenObject.SetActive(true);
            }
            else
            {
                me.SubtitleSpokenSmallObject.SetActive(false);
                me.SubtitleSpokenLargeObject.SetActive(true);
                me.SubtitleSpokenLine.gameObject.SetActive(true);
                me.SubtitleSpokenObject.SetActive(true);
            }

            me.Invoke("SubtitleSpokenUpdate", p.showfor);
        }
        else
        {
            me.SubtitleSpokenLine.text = string.Empty;
            me.SubtitleSpokenLine.gameObject.SetActive(false);
            me.SubtitleSpokenSmallObject.SetActive(false);
            me.SubtitleSpokenObject.SetActive(false);
            me.SubtitleSpokenLargeObject.SetActive(false);
        }
    }

    public void DebugSpokenSubtitles()
    {
        PurgeSpokenSubtitles();
        PushSpokenSubtitleLine("Subtitles can display for a number of seconds", 8.0f);
        PushSpokenSubtitleLine("They are updated via an invoke", 8.0f);
        PushSpokenSubtitleLine("And stored in a static list on NCGUI", 8.0f);
    }
    /// <summary>
    /// Passing true calls UnlockAndSleep on the inventory panel, and false calls Wakeup.
    /// </summary>
    public static void LockInventoryPullPanel(bool bLock)
    {
        if (!me)
        {
            return;
        }
        if (me.inventoryPanel)
        {
            if (bLock)
            {
                me.inventoryPanel.UnlockAndSleep();
            }
            else
            {
                me.inventoryPanel.Wakeup();
            }
        }
    }

    public Image ItemCollect;

    /// <summary>
    /// Clones the collect image template at its position under the same parent and gives the clone
    /// the sprite. The template itself is left unchanged, and every call adds a new object that
    /// this class does not remove.
    /// </summary>
    public static void SetItemCollect(Sprite s)
    {
        if (!me) { return; }
        if (me.ItemCollect)
        {
            GameObject newObj = (GameObject)GameObject.Instantiate(me.ItemCollect.gameObject, me.ItemCollect.transform.position, Quaternion.identity);
            newObj.transform.SetParent(me.ItemCollect.transform.parent);
            Image newImage = newObj.GetComponent<Image>();
            if (newImage)
            {
                newImage.sprite = s;
            }
            newObj.SetActive(true);
        }
    }

    
    /// <summary>
    /// Shows the "Blackout2" sprite as opaque white, saves PlayerPrefs and quits 2.5 seconds of
    /// game time later. Without a live instance nothing is saved and the application does not quit.
    /// </summary>
    public static void ApplicationQuit()
    {
        GameObject blackoutObject = GameObject.Find("Blackout2");
        if (blackoutObject)
        {
            SpriteRenderer BackOut = blackoutObject.GetComponent<SpriteRenderer>();
            if (BackOut)
            {
                BackOut.color = new Color(1, 1, 1, 1);
                BackOut.enabled = true;
            }
        }

        if (me)
        {
            PlayerPrefs.Save();
            me.Invoke("quit", 2.5f); // fade screen out first
        }
    }

    void quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Hides every assigned concealable and skips empty slots; Reveal shows them again.
    /// </summary>
    public static void Conceal(){
        if (me && me.concealables != null)
        {
            foreach (GameObject g in me.concealables)
            {
                if (g != null)
                {
                    g.SetActive(false);
                }
            }
        }
    }
    public static void Reveal()
    {
        if (me && me.concealables != null)
        {
            foreach (GameObject g in me.concealables)
            {
                g.SetActive(true);
            }
        }
    }

    public GameObject[] concealables;

    /// <summary>
    /// Asks the current overlay to place hint markers built from OverlayHintPrototype. Nothing
    /// happens without an overlay or a prototype.
    /// </summary>
    public static void FireOverlayHotspotHints()
    {
        if (me && me.currentOverlay && me.OverlayHintPrototype)
        {
            me.currentOverlay.PopHints(me.OverlayHintPrototype);
        }
    }

    public void FireOverlayHotspotHintsNonStaic()
    {
        if (me && me.currentOverlay && me.OverlayHintPrototype)
        {
            me.currentOverlay.PopHints(me.OverlayHintPrototype);
        }
    }
}
