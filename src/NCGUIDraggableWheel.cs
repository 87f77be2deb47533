/*
 * Turns a dial with pointer drags or the gamepad look stick, and snaps it to multiples of
 * snapTargetDegrees when released. Drags add to dragDelta in degrees, and LateUpdate eases the
 * rotation toward it on unscaled time. On first use it plays a short demonstration turn and
 * records that in NCPlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NCGUIDraggableWheel : MonoBehaviour {
	
	Vector2 DragFrom;
	bool dragging;
	bool stickDragging;
	
	
	float speedfactor = 10.0f;
	
	bool explained=false;


	bool firstDone = false;
	bool secondDone = false;
	
	float dragDelta=0f;
	
	//tutorial
	public float snapTargetDegrees=30f;
	
	//for text to be always upright
	public Transform ShareRotation;
	
	void OnEnable () 
	{ 
		if(NCPlayerPrefs.GetInt("chartExplained", 0)==0)
		{
			dragDelta=-30;
			speedfactor=80;
			firstDone = false;
		}
		else
		{
			explained=true;
		}
	}


	public void BeginDrag(BaseEventData e) 
	{
		PointerEventData ped = (PointerEventData) e;
		DragFrom=ped.position;
				dragging=true;
	
	}
	/// <summary>
	/// Only pointer movement tangent to the circle around the wheel's centre counts, found by
	/// crossing the radial direction with forward. Each pixel moved along it adds one degree.
	/// </summary>
	public void ContinueDrag(BaseEventData e) 
	{
		if(!dragging)
		{
			return;
		}
		PointerEventData ped = (PointerEventData) e;
		Vector2 DragTo=ped.position;
		
		Vector2 centerrel = transform.position;
		centerrel-=DragTo;

		
		Vector2 rotatedrel = Vector3.Cross(centerrel.normalized, Vector3.forward);

		Vector2 diff = DragTo-DragFrom;
		float howMuchParallel = Vector3.Dot(diff.normalized, rotatedrel.normalized);
		
		dragDelta+= howMuchParallel*diff.magnitude;
		
		DragFrom=DragTo;
		
	}
	public void EndDrag(BaseEventData e) 
	{
		dragging=false;
	}
	Quaternion target;
	void LateUpdate()
	{
		if(NCConsoleInputModule.GamePadActive())
		{
			float stickval=NCConsoleInputModule.GetLookStickVertical();
			// Tilting the stick past half turns the dial 2 degrees per frame, and releasing it
			// ends the stick drag so the snap applies.
			if(stickval > 0.5f)
			{
				dragging=true;
				stickDragging=true;
				dragDelta+=2;
			}
			else if(stickval < -0.5f)
			{
				dragging=true;
				stickDragging=true;
				dragDelta-=2;
			}
			else if(stickDragging)
			{
				dragging=false;
				stickDragging=false;
			}
		}
		if(!dragging)
		{
			// On release the angle rounds to the nearest step, e.g. 44 with 30-degree steps
			// becomes 30.
			dragDelta = snapTargetDegrees * Mathf.Round((dragDelta) / snapTargetDegrees);
		}


		target = Quaternion.Euler(Vector3.forward*dragDelta)
			*Quaternion.Euler(0,0,-60);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, 
		                                      target, Time.unscaledDeltaTime*speedfactor);
		
		
		// Demo: the dial turns to -30 at speed 80, then back to 0 at speed 5, and only then is the
		// flag saved and the normal speed restored.
		if(!explained)
		{
			
			if(target==transform.rotation)
			{
				if(!firstDone)
				{
					firstDone= true;
					dragDelta=0;
					speedfactor = 5.0f;
				}
				else 
					if(!secondDone)
				{
					secondDone= true;
					
					speedfactor = 10.0f;
					
					NCPlayerPrefs.SetInt("chartExplained", 1);
				}
			}
		}
		if(ShareRotation)
		{
			ShareRotation.localRotation= Quaternion.Inverse(transform.rotation);
		}
		
	}
}
