/*
 * One entry in a UI list that forwards selection, hover and click events to its parent
 * NCGUIGenericUIList, tagged with its ClickedIndex and HoverString. HoverFilter lets the list
 * filter entries by text, and reports whether each entry's visibility changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NCGUIGenericUIListElement : MonoBehaviour, IPointerClickHandler, ISelectHandler, IPointerEnterHandler {

    public NCGUIGenericUIList parent;
    public string HoverString;
    /// <summary>
    /// Passed back to the parent on click, so the parent can tell entries apart without looking up
    /// their position.
    /// </summary>
    public int ClickedIndex;

    public enum HoverResult {

        NoChange,
        Enable,
        Disable
    }


    public GameObject SurroundingImage;

    public bool PartOfInventory = false;

    /// <summary>
    /// Selection (for example by gamepad navigation) is reported to the parent as the element
    /// itself, not its HoverString.
    /// </summary>
    void ISelectHandler.OnSelect(BaseEventData ed)
    {
        if (parent)
        {
            parent.ReportSelect(this);
        }
    }

    public void OnPointerEnter(PointerEventData ed)
    {
        if (parent)
        {
            parent.ElementHovered(HoverString);
        }
    }

    /// <summary>
    /// Does the same as OnPointerEnter but needs no event data.
    /// </summary>
    public void PointerEnter()
    {
        if (parent)
        {
            parent.ElementHovered(HoverString);
        }
    }

    public void OnPointerClick(PointerEventData ed)
    {
        if (parent)
        {
            
            // Goes to the inventory picker only when all three hold: the entry is an inventory
            // entry, picker-frame mode is on, and no "ActiveInventory" preference is stored (it
            // reads as empty). Otherwise the click is handled directly.
            if (PartOfInventory &&
                NCGUI.bUsePickerFrame &&
                NCPlayerPrefs.GetString("ActiveInventory", string.Empty).Equals(string.Empty))
            {
                NCGUI.InventoryElemPicked(this);
            }
            else
            {
                WasClicked(ed.button);
            }

        }
    }

    /// <summary>
    /// Needs parent to be set; only the OnPointerClick path checks it first.
    /// </summary>
    public void WasClicked(PointerEventData.InputButton button)
    {
        parent.ButtonClicked(ClickedIndex, HoverString, button);

        if (PersistentScript.TouchPlatform)
            NCGUIPullTabPanel.ClearLockStatic();
    }

    /// <summary>
    /// A null filter hides the entry and an empty one shows it. Any other filter is matched against
    /// the lowercased HoverString, so "key" matches "Red Key" but "Key" does not.
    /// </summary>
    public HoverResult HoverFilter(string hov)
    {
        bool show = false;

        if (hov != null)
        {
            if (hov.Length > 0)
            {
                if (HoverString.ToLower().Contains(hov))
                    show = true;
            }
            else
            {
                show = true;
            }
        }


        // Returns NoChange when the active state already matches, so the caller can count only
        // real changes.
        if (show != gameObject.activeInHierarchy)
        {
            gameObject.SetActive(show);
            if (show)
            {
                return HoverResult.Enable;
            }
            else
            {
                return HoverResult.Disable;
            }
        }
        else
        {
            return HoverResult.NoChange;
        }

    }
}
