/*
 * Plays a scripted scene. Start places Nethers and Nelly and caches Nethers' SpriteRenderer;
 * RoomLoad queues the whole scene, which ends by loading level 6; Update brightens Nethers once
 * the queue reaches NethersEmerge.
 */
using UnityEngine;

public class WildAssertionBG : BackgroundClassInteractive
{
    SpriteRenderer spriteRenderer;
    bool fadeInNethers;
    float lerpProgress;

    private void Start()
    {
        DoAnimationForObject("Right", "Nethers");
        BeamAndResetNellyToPositionWithSize(new Vector3(11.54f, -3.85f, 21.99f), 1f);
        GameObject nethers_temp = theCalls.GameObjectFind("Nethers");
        if(nethers_temp != null)
        {
            // Cached for Update's fade; stays null when "Nethers" is not found.
            spriteRenderer = nethers_temp.GetComponent<SpriteRenderer>();
        }
    }

    public override void RoomLoad()
    {
        // The inventory is emptied immediately, before any queued step plays.
        ClearInventory();
        QueueReportAchievement("Sell Out");
        MoveNellyToPosition(new Vector3(6.6f, -3.85f, 21.99f));
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(4466);
        QueueDisplayStringWithNumber(4467);
        QueueAnimationForProtagonist("LeftDownward");
        QWait(0.4f);
        QueueAnimationForProtagonist("RightDownward");
        QWait(0.4f);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(4468);
        QueueDisplayStringWithNumber(4469);
        QueueAnimationWithNameForObjectName("Walk", "Nethers");
        // Invoked by name when the queue reaches it, so the fade starts as Nethers begins walking
        // in rather than at room load.
        QueueInvokeInThisObject("NethersEmerge");
        QueueMoveObjectToPosition("Nethers", new Vector3(2.55f, -3.87f, 21.99f), 2.5f);
        QWait(1f);
        QueueAnimationForProtagonist("Left");
        QWait(0.8f);
        QueueAnimationWithNameForObjectName("Idle", "Nethers");
        QWait(0.1f);
        QueueAnimationWithNameForObjectName("RightDownward", "Nethers");
        QWait(0.1f);
        QueueDisplayStringWithNumber(4470);
        QueueDisplayStringWithNumber(4471);
        QueueDisplayStringWithNumber(4472);
        QueueDisplayStringWithNumber(4473);
        QueueDisplayStringWithNumber(4474);
        QWait(0.25f);
        QueueDisplayStringWithNumber(4475);
        QueueDisplayStringWithNumber(4476);
        QueueDisplayStringWithNumber(4477);
        QueueAnimationWithNameForObjectName("StartWalk", "NJ");
        QueueMakeInvisibleByName("Nelly");
        QueueAnimationWithNameForObjectName("StartWalk", "NSplash");
        QWait(0.25f);
        QueueAnimationWithNameForObjectName("Downward", "Nethers");
        QWait(0.1f);
        QueueDisplayStringWithNumber(4478);
        QWait(2.5f);
        QueueSetFlag("inSecondAct", true);
        // Called after every other step has been queued, with "inSecondAct" queued just before it.
        theCalls.QueueLevelLoad(6, 0.5f);
    }

    public override void Update()
    {
        base.Update();
        if (fadeInNethers)
        {
            // Color.Lerp from black to white at t = 0.5*deltaTime gives grey t in each channel; at
            // 60 fps each frame adds about 0.0083, roughly 0.5 per second, so rgb goes from 0 to 1
            // in about two seconds. Both ends have alpha 1, so alpha grows by 1 each frame.
            spriteRenderer.color += Color.Lerp(Color.black, Color.white, 0.5f * Time.deltaTime);
        }
    }

    private void NethersEmerge()
    {
        fadeInNethers = true;
    }
}
