/*
 * SetEventTriggerState sets the call state of every persistent listener on each EventTrigger entry
 * of the given event type, for example switching pointer-enter listeners off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class InventoryUntriggerWSA : MonoBehaviour
{
	private bool hoverDisabled;

	void OnEnable() 
	{

	}

	void SetEventTriggerState (EventTrigger ET, EventTriggerType ETType, UnityEventCallState NewState)
	{
		for (int i = 0; i < ET.triggers.Count; i++)
		{
			EventTrigger.Entry entry;
			entry = ET.triggers[i];
			
			var eventTrigger = entry.callback;
			
			// Only persistent, inspector-assigned listeners are affected, not ones added at
			// runtime; entries of other types are left untouched.
			for (var j = 0; j < eventTrigger.GetPersistentEventCount(); ++j)
				if (entry.eventID == ETType) 
			{             //if the set type is the same as the type
				eventTrigger.SetPersistentListenerState (j, NewState);
			}
		}
	}
	
}
