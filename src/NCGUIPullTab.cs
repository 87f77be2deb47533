/*
 * Drag handle that forwards pointer drags to the nearest NCGUIPullTabPanel above it. At drag start
 * it records the pointer's offset from the panel, and each drag moves the panel so that offset
 * stays the same. Begin and end raise and lower the panel's drag counter, which holds off its
 * spring-back.
 */
#region

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

#endregion



public class NCGUIPullTab : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private bool			bDragging;
	private NCGUIPullTabPanel	parent;
	private Vector3			parentRelative;

	void Start ()
	{
		parent = this.GetComponentInParent<NCGUIPullTabPanel>();
	}


	public void OnBeginDrag(PointerEventData p)
	{
		// Repeated begin events are ignored, so the panel counter is raised at most once per drag.
		if (bDragging) {
			return;
		}

		bDragging = true;
		if (parent) {
			
			parent.IsDragging (true);
			Vector3 pp = p.position;
			parentRelative = pp - parent.transform.position;
		}
	}

	public void OnDrag(PointerEventData p)
	{
		if (!bDragging) {
			return;
		}
		if (parent) {

			Vector3 pp = p.position;
			parent.PullTabDragTo (pp - parentRelative);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (bDragging) {
			if (parent) {
				parent.IsDragging (false);
			}
		}
		bDragging = false;
	}

}
