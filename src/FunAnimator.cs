/*
 * Runs queued AnimationStep objects one after another on a timer, and can loop a back-and-forth
 * move of a MoveObject on the same GameObject. Each dequeued step waits for the previous step's
 * TimeAfterStart plus its own TimeBeforeStart, then Unsuspend is called on it. RepeatMove and
 * RepeatRepeatMove enqueue two half moves that cancel each other out. When the queue empties with
 * RepeatingMove set, Update enqueues the pair again. StopAnimations takes effect on the next
 * Update of an active animator.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class FunAnimator : MonoBehaviour
{
    /// <summary>
    /// Steps waiting to run, in order. objectInAnimationQueue is the dequeued step whose wait is
    /// counting down in timerForAnimationQueue.
    /// </summary>
    private Queue<AnimationStep> AnimationQueue = new Queue<AnimationStep>(10);
    private float timerForAnimationQueue = 0;
    private AnimationStep objectInAnimationQueue = null;
    /// <summary>
    /// stop asks Update to clear everything. cleared makes that same Update reset stop afterwards,
    /// so later StopAnimations calls work again.
    /// </summary>
    private bool stop = false;
    private bool cleared;
    private int queueCount = 0;

    //For trigonometric oscillations of weapons and keys
    public bool RepeatingMove;
    public Vector3 RepeatChangeVector;
    public Vector3 RepeatTurnVector;
    public float RepeatTimeForCompleteMove;
    public bool AutoStart;

    private MoveObject repeatMo;

    /// <summary>
    /// While true, Update does nothing. Enqueueing a move clears it, and a processed stop sets it.
    /// </summary>
    private bool inactive;



    // Use this for initialization

    void Awake()
    {
        // Starts idle. The auto-start below makes it active when AutoStart, a positive
        // RepeatTimeForCompleteMove, a non-zero move or turn vector and a MoveObject are all
        // present.
        inactive = true;
        this.repeatMo = this.gameObject.GetComponent<MoveObject>();
        if(AutoStart && RepeatTimeForCompleteMove > 0)
        {
            if(RepeatChangeVector != Vector3.zero || RepeatTurnVector != Vector3.zero)
            {
                if(repeatMo != null)
                {
                    RepeatRepeatMove();
                }
            }
        }
    }

    /// <summary>
    /// Repeats Awake's auto-start check so it can run again after the fields are changed.
    /// </summary>
    public void StartUp()
    {
        this.repeatMo = this.gameObject.GetComponent<MoveObject>();
        if (AutoStart && RepeatTimeForCompleteMove > 0)
        {
            if (RepeatChangeVector != Vector3.zero || RepeatTurnVector != Vector3.zero)
            {
                if (repeatMo != null)
                {
                    RepeatRepeatMove();
                }
            }
        }
    }

    public bool GetInactive()
    {
        return inactive;
    }

    // Update is called once per frame
    void Update()
    {
        // While the static AntiShake flag is set, every animator pauses, timers included.
        if (PersistentScript.AntiShake)
            return;

        if (!inactive)
        {
            if (stop)
            {
                timerForAnimationQueue = 0;
                objectInAnimationQueue = null;
                AnimationQueue.Clear();
                cleared = true;
                queueCount = 0;
                inactive = true;
            }
            else
            {


                if (timerForAnimationQueue > 0)
                {
                    timerForAnimationQueue -= Time.deltaTime;
                }
                else
                {
                    queueCount = AnimationQueue.Count;

                    if (objectInAnimationQueue != null)
                    {
                        // The step whose wait has run out is unsuspended; with the queue empty, it
                        // is dropped.
                        objectInAnimationQueue.Unsuspend();

                        if (queueCount == 0)
                        {
                            objectInAnimationQueue = null;
                        }
                    }

                    if (queueCount > 0)
                    {
                        if (objectInAnimationQueue != null)
                        {
                            // The next wait is the finished step's TimeAfterStart plus the next
                            // step's TimeBeforeStart.
                            timerForAnimationQueue = objectInAnimationQueue.TimeAfterStart;
                        }

                        objectInAnimationQueue = AnimationQueue.Dequeue();
                        queueCount--;
                        timerForAnimationQueue += objectInAnimationQueue.TimeBeforeStart;

                        // Zero or negative waits are chained within the same frame, so steps with
                        // no delay start together rather than one per frame.
                        while (timerForAnimationQueue <= 0 && objectInAnimationQueue != null)
                        {

                            if (objectInAnimationQueue != null)
                            {
                                objectInAnimationQueue.Unsuspend();
                            }

                            if (queueCount > 0)
                            {

                                if (objectInAnimationQueue != null)
                                {
                                    timerForAnimationQueue = objectInAnimationQueue.TimeAfterStart;
                                }

                                objectInAnimationQueue = AnimationQueue.Dequeue();
                                queueCount--;
                                timerForAnimationQueue += objectInAnimationQueue.TimeBeforeStart;

                            }
                            else
                            {
                                objectInAnimationQueue = null;
                            }
                        }
                    }
                    else if(timerForAnimationQueue <= 0.005f && RepeatingMove)
                    {
                        if (repeatMo != null && repeatMo.GetSuspended())
                        {
                            RepeatRepeatMove();
                        }
                    }
                }
            }
            if (cleared)
            {
                stop = false;
                cleared = false;
            }
        }
    }

    /// <summary>
    /// Stores the vector and time so RepeatRepeatMove can repeat the same pair. Example:
    /// timeForCompleteMove 2 gives two 1-second steps, the first moving by changeVector and the
    /// second by its negation, so the object ends where it began. RepeatTurnVector is applied the
    /// same way when non-zero. Assuming a TimeBeforeStart of 0, each step's TimeAfterStart of 1
    /// makes the second step wait one second after the first.
    /// </summary>
    public void RepeatMove(Vector3 changeVector, float timeForCompleteMove)
    {

        MoveObject mo = this.gameObject.GetComponent<MoveObject>();

        if (mo != null)
        {
            this.repeatMo = mo;
            RepeatChangeVector = changeVector;
            RepeatTimeForCompleteMove = timeForCompleteMove;
            float transTimeForHalfMove = RepeatTimeForCompleteMove / 2;

            //Back to the start point
            AnimationStep halfMove1 = new AnimationStep(repeatMo);
            AnimationStep halfMove2 = new AnimationStep(repeatMo);

            if (RepeatChangeVector != Vector3.zero)
            {
                halfMove1.SetRelativeTargetPosition(RepeatChangeVector, transTimeForHalfMove);
                halfMove2.SetRelativeTargetPosition(-RepeatChangeVector, transTimeForHalfMove);
            }
            if (RepeatTurnVector != Vector3.zero)
            {
                halfMove1.SetRelativeTargetRotation(RepeatTurnVector, transTimeForHalfMove);
                halfMove2.SetRelativeTargetRotation(-RepeatTurnVector, transTimeForHalfMove);
            }
            halfMove1.SetTimeAfterStart(transTimeForHalfMove);
            AnimationQueue.Enqueue(halfMove1);
            halfMove2.SetTimeAfterStart(transTimeForHalfMove);
            AnimationQueue.Enqueue(halfMove2);
            inactive = false;
        }
    }

    /// <summary>
    /// Builds the same pair as RepeatMove from the stored fields; Update calls it to continue the
    /// loop.
    /// </summary>
    public void RepeatRepeatMove()
    {
        if (repeatMo == null)
        {
            MoveObject mo = this.gameObject.GetComponent<MoveObject>();

            if (mo != null)
            {
                this.repeatMo = mo;
            }
        }


        if (repeatMo != null)
        {

            float transTimeForHalfMove = RepeatTimeForCompleteMove / 2;

            //Back to the start point
            AnimationStep halfMove1 = new AnimationStep(repeatMo);
            AnimationStep halfMove2 = new AnimationStep(repeatMo);

            if (RepeatChangeVector != Vector3.zero)
            {
                halfMove1.SetRelativeTargetPosition(RepeatChangeVector, transTimeForHalfMove);
                halfMove2.SetRelativeTargetPosition(-RepeatChangeVector, transTimeForHalfMove);
            }
            if (RepeatTurnVector != Vector3.zero)
            {
                halfMove1.SetRelativeTargetRotation(RepeatTurnVector, transTimeForHalfMove);
                halfMove2.SetRelativeTargetRotation(-RepeatTurnVector, transTimeForHalfMove);
            }
            halfMove1.SetTimeAfterStart(transTimeForHalfMove);
            AnimationQueue.Enqueue(halfMove1);
            halfMove2.SetTimeAfterStart(transTimeForHalfMove);
            AnimationQueue.Enqueue(halfMove2);
            inactive = false;
        }

    }

    /// <summary>
    /// Only sets a flag. The queue is cleared and the animator marked inactive on the next Update
    /// that finds it active.
    /// </summary>
    public void StopAnimations()
    {
        stop = true;
    }
}
