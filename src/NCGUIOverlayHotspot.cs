/*
 * Makes a rectangle inside an overlay clickable. "Use" runs inventory changes, overlay queueing or
 * closing, and onUse, while "inspect" runs onInspect. In picker-frame mode a click places the
 * shared picker marker and hands the hotspot to NCGUI.OverLayPickerHijack; HandClicked and
 * SpyClicked are the use and inspect entry points. Without the picker, a click goes straight to
 * DoPickClick, and a gamepad drives it from Update while selected. Hover shows HoverText and
 * reports it to NCGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class NCGUIOverlayHotspot : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler  {

    public Text HoverText;
    public string RemoveInventoryItem = string.Empty;
    public string AddInventoryItem = string.Empty;

    public bool AppearsAsHint = true;

    public bool TerminateOverlayOnActivate;
    public NCGUIOverlay QueueOverlayPrefabOnActivate;
    public UnityEvent onUse;
    public UnityEvent onInspect;

    public bool noPicker;
    public bool onlySmallOverlay;
    public bool onlyLargeLetters;

    public bool isExit;

    public bool ShowWithGamePad = false;
    public bool floatOnTop = false;

    public string OnlyAvailableIfFlagSet = string.Empty;

    bool isSelected;

    /// <summary>
    /// Static, so one picker marker is shared by every hotspot; creating a new one destroys the
    /// previous one.
    /// </summary>
    static GameObject lastPicker = null;

    /// <summary>
    /// Cooldown in unscaled seconds, set by DoPickClick and counted down in Update.
    /// </summary>
    float timeSinceClicked;

    static GameObject gamePadSelector;


	// Use this for initialization
	void Start () {
        if (HoverText)
        {
            // Alpha is set to 0 at once, so the text stays hidden until the pointer enters.
            HoverText.CrossFadeAlpha(0, 0, true);
        }

        if (OnlyAvailableIfFlagSet.Length > 0)
        {
            // A hotspot with a flag name is active only while FunctionCalls reports that flag set.
            gameObject.SetActive(FunctionCalls.StaticGetFlag(OnlyAvailableIfFlagSet));
        }

        if (floatOnTop)
        {
            // Moving it to last sibling draws it above its siblings and puts it first for
            // raycasts.
            transform.SetAsLastSibling();
        }

        if (gamePadSelector)
        {
            Destroy(gamePadSelector);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (timeSinceClicked > 0)
            timeSinceClicked -= Time.unscaledDeltaTime;

        if (isSelected && NCConsoleInputModule.GamePadActive())
        {
            // The gamepad select button maps to Right (inspect) and the inspect button to Left
            // (use), following DoPickClick's switch.
            if (NCConsoleInputModule.GetSelectButton())
            {
                DoPickClick(PointerEventData.InputButton.Right);
            }
            else if (NCConsoleInputModule.GetInspectButton())
            {
                DoPickClick(PointerEventData.InputButton.Left);
            }
        }
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        //custom !
        if (!noPicker && NCGUI.bUsePickerFrame)
        {
            if (lastPicker)
            {
                Destroy(lastPicker);
            }

            if (!isExit)
            {
                lastPicker = NCGUI.ClonePicker();
            }
            else
            {
                lastPicker = NCGUI.CloneExitPicker();
            }

            // With HoverText, the marker sits on the text's origin. Otherwise it goes to the
            // pointer's screen position and is then parented to this hotspot.
            if (HoverText)
            {
                lastPicker.transform.SetParent(HoverText.transform);
                lastPicker.transform.localPosition = Vector3.zero;
            }
            else
            {
                lastPicker.transform.position = Vector3.right * eventData.position.x + Vector3.up * eventData.position.y;
                lastPicker.transform.SetParent(transform);
            }
            

            lastPicker.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            lastPicker.SetActive(true);

            NCGUI.OverLayPickerHijack(this);
        }
        else
        {
            DoPickClick(eventData.button);
        }
    }

    public static void DestroyPicker()
    {
        if (NCGUI.bUsePickerFrame && lastPicker)
        {
            Destroy(lastPicker);
        }
    }

    internal void HandClicked()
    {
        DoPickClick(PointerEventData.InputButton.Left);
    }

    internal void SpyClicked()
    {
        DoPickClick(PointerEventData.InputButton.Right);
    }

    /// <summary>
    /// Clicks within 1.5 unscaled seconds of the last accepted one are dropped. Left with either
    /// Ctrl key held inspects instead of using.
    /// </summary>
    void DoPickClick(PointerEventData.InputButton b)
    {
        if (timeSinceClicked > 0)
            return;

        timeSinceClicked = 1.5f; //(unscaled delta timed)

        if (lastPicker)
        {
            Destroy(lastPicker);
        }

        //fire off the UI events
        switch (b)
        {
            case PointerEventData.InputButton.Left:
                bool button1Down = (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl));

                if (button1Down)
                {
                    //onInspect
                    if (onInspect != null)
                        onInspect.Invoke();

                }
                else
                {

                    //example functionality that's going to be around for a while - probably
                    if (QueueOverlayPrefabOnActivate)
                    {
                        // Use steps run in this order: queue the overlay, remove then add
                        // inventory items, clear the overlay, and finally invoke onUse.
                        NCGUI.QueueOverlay(QueueOverlayPrefabOnActivate);
                    }

                    if (RemoveInventoryItem.Length > 0)
                    {
                        Inventory.StaticRemoveObjectByName(RemoveInventoryItem);
                    }

                    if (AddInventoryItem.Length > 0)
                    {
                        Inventory.StaticAddObjectByName(AddInventoryItem, true);
                    }

                    //trash the overlay if affected
                    
                    if (TerminateOverlayOnActivate)
                    {
                        NCGUI.ClearOverlay(false);
                    }

                    if (onUse != null)
                        onUse.Invoke();
                }

                break;

            case PointerEventData.InputButton.Right:
                if (onInspect != null)
                    onInspect.Invoke();
                break;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ShowHoverText(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ShowHoverText(false);
    }

    /// <summary>
    /// Does nothing when there is no HoverText or its text is empty. onlySmallOverlay skips the
    /// fade, but the mouse-over string is still set or cleared.
    /// </summary>
    void ShowHoverText(bool show)
    {
        if (HoverText && !string.IsNullOrEmpty(HoverText.text))
        {
            if (show)
            {
                if (!onlySmallOverlay)
                {
                    HoverText.CrossFadeAlpha(1, 0.2f, true);
                }

                NCGUI.SetMouseOverStringHotspot(HoverText.text);
            }
            else
            {

                if (!onlySmallOverlay)
                {
                    HoverText.CrossFadeAlpha(0, 0.2f, true);
                }

                NCGUI.SetMouseOverStringHotspot(string.Empty);
            }
        }
    }
}
