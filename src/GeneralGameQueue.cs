/*
 * Starts AnimationStep items one after another, spaced out in time. AddToQueue enqueues a step and
 * marks the queue dirty. Each frame, Update counts timerForQueue down; when it runs out, Update
 * unsuspends the pending step, sets the timer to that step's TimeAfterStart, dequeues the next
 * step and adds its TimeBeforeStart. Steps whose combined delay is zero or less all start in the
 * same frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GeneralGameQueue : MonoBehaviour {
    private Queue<AnimationStep> theQueue;

    private float timerForQueue;
    private AnimationStep objectInQueue;
	private bool queueDirty = false;

    void Awake()
    {
         theQueue = new Queue<AnimationStep>();
    }

	public void AddToQueue(AnimationStep toAdd)
	{
		theQueue.Enqueue (toAdd);
		queueDirty = true;
	}

    void Update()
    {
		if (queueDirty)
		{
			if(timerForQueue > 0.001f)
	        {
	            timerForQueue -= Time.deltaTime;
	        }
	        else
	        {
	            int remainingObjectsInQueue = theQueue.Count;

	            if(objectInQueue != null)
	            {
	                if(objectInQueue != null)
	                {
	                    objectInQueue.Unsuspend();
	                }

	                if(objectInQueue != null)
	                {
	                    // Gap to wait after this step has started.
	                    timerForQueue = objectInQueue.TimeAfterStart;
	                }

	                objectInQueue = null;
	            }

	            remainingObjectsInQueue = theQueue.Count;

	            if (remainingObjectsInQueue > 0)
	            {
	                objectInQueue = theQueue.Dequeue();
	                remainingObjectsInQueue--;

	                // The wait before the next step is the previous TimeAfterStart plus this
	                // TimeBeforeStart, e.g. 0.5 + 0.25 = 0.75 s.
	                timerForQueue += objectInQueue.TimeBeforeStart;

	                // Chains through steps with no delay within one frame.
	                while(timerForQueue <= 0.0f && objectInQueue != null)
	                {
	                    if(objectInQueue != null)
	                    {
	                        objectInQueue.Unsuspend();
	                        timerForQueue = objectInQueue.TimeAfterStart;
	                    }

	                    if(remainingObjectsInQueue > 0)
	                    {
	                        objectInQueue = theQueue.Dequeue();
	                        remainingObjectsInQueue --;

	                        timerForQueue += objectInQueue.TimeBeforeStart;
	                    }
	                    else
	                    {
	                        objectInQueue = null;
	                    }
	                }
	            }
	        }
		}

		// The dirty flag clears only when nothing is pending; AddToQueue sets it again.
		if (objectInQueue == null && theQueue != null && theQueue.Count == 0 && timerForQueue <= 0.0f)
		{
			queueDirty = false;
		}
    }
}
