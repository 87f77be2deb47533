/*
 * Forwards a UI pointer click on this object to onTrigger, so handlers wired in the inspector run
 * on each click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;


public class NCGUIClickTrigger : MonoBehaviour 
                                , IPointerClickHandler
{
    public UnityEvent onTrigger;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onTrigger != null)
        {
            onTrigger.Invoke();
        }
    }
}
