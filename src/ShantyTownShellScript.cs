/*
 * Runs the shell scene. Interaction walks Nelly over. If a Conch or Shell Phone is held, it plays
 * a long blocked scene that collects this object and sets gotShellPhones; otherwise it shows two
 * lines. Using any item whose name contains conch or shell reruns Interact. Around text 3698, the
 * scene invokes EnableConchRattle and DisableConchRattle by name to toggle the FunAnimator on
 * Conch 2 and the reverb on Nelly.
 */
using UnityEngine;
public class ShantyTownShellScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(8.99f, -6.74f, 21.9f), true);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(3694);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(6.65f, -7.71f, 21.9f), true);
        // The inventory is checked when Interact is called, after MoveNellyToPosition has been
        // called but regardless of where the walk has reached.
        if (ObjectIsInInventory("Conch") || ObjectIsInInventory("Shell Phone"))
        {
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("Downward");
            QueueDisplayStringWithNumber(3695);
            QueueDisplayStringWithNumber(3696);
            QueueDisplayStringWithNumber(3697);
            QueueWait(0.5f);
            MoveNellyToPosition(new Vector3(4.2f, -7.25f, 21.9f));
            QueueAnimationForProtagonist("RightDownward");
            QueueWait(0.5f);
            QueueAnimationForProtagonist("SMAlt2");
            QueueMoveCamera(new Vector3(6.5f, -3.18f, 2f), 1f);
            QueueWait(0.5f);
            QueueAnimationForProtagonist("ModifiedTalk");
            // The helper is named by a string, so renaming EnableConchRattle or DisableConchRattle
            // also requires changing these arguments.
            QueueInvokeInThisObject("EnableConchRattle");
            QueueDisplayStringWithNumber(3698);
            QueueAnimationForProtagonist("Idle");
            QueueInvokeInThisObject("DisableConchRattle");
            QueueWait(0.1f);
            QueueDisplayStringWithNumber(3699);
            QueueAnimationForProtagonist("SMAlt3");
            QueueWait(0.5f);
            QueueDisplayStringWithNumber(3700);
            QueueWait(0.5f);
            QueueAnimationForProtagonist("Downward");
            QueueDisplayStringWithNumber(3701);
            QueueDisplayStringWithNumber(3702);
            QueueDisplayStringWithNumber(3703);
            QueueWait(0.5f);
            MoveNellyToPosition(new Vector3(9.69f, -7.19f, 21.9f));
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.2f);
            QueueHalflongCrouchAnimation();
            QueuePlop();
            // This object is collected with a direct call in the middle of the Queue-prefixed
            // steps. gotShellPhones is queued right after it.
            CollectToInventoryWithoutAnimating(base.gameObject);
            QueueSetFlag("gotShellPhones", true);
            QueueWait(0.8f);
            QueueUnblockTouchEvent();
        }
        else
        {
            QueueAnimationForProtagonist("Right");
            QueueDisplayStringWithNumber(3704);
            QueueDisplayStringWithNumber(3705);
        }
    }
    /// <summary>
    /// Enables the FunAnimator on Conch 2 when that object is found, then applies the Bathroom
    /// reverb filter. The GetComponent result is used without a null check, so Conch 2 must carry a
    /// FunAnimator.
    /// </summary>
    void EnableConchRattle()
    {
        GameObject gameObject = ObjectInteractive.theCalls.GameObjectFind("Conch 2");
        if (gameObject)
        {
            gameObject.GetComponent<FunAnimator>().enabled = true;
        }
        SetReverbFilter("Bathroom");
    }
    /// <summary>
    /// Undoes EnableConchRattle. It disables the Conch 2 animator and switches the
    /// AudioReverbFilter on the NellyTag object to Off. It skips silently when the tagged object or
    /// the filter is missing.
    /// </summary>
    void DisableConchRattle()
    {
        GameObject gameObject = ObjectInteractive.theCalls.GameObjectFind("Conch 2");
        if (gameObject)
        {
            gameObject.GetComponent<FunAnimator>().enabled = false;
        }
        GameObject gameObject2 = GameObject.FindGameObjectWithTag("NellyTag");
        if (gameObject2 != null)
        {
            AudioReverbFilter component = gameObject2.GetComponent<AudioReverbFilter>();
            if (component != null)
            {
                component.reverbPreset = AudioReverbPreset.Off;
            }
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // Case-insensitive substring test: Shell Phone matches on shell and Conch matches on
        // conch, so both rerun Interact. Every other name goes to the base handler.
        if (activeInventory.IndexOf("conch", System.StringComparison.OrdinalIgnoreCase) >= 0 || activeInventory.IndexOf("shell", System.StringComparison.OrdinalIgnoreCase) >= 0)
        {
            Interact(hit, posAName);
        }
        else
        {
            base.InteractInventory(hit, posAName, activeInventory);
        }
    }
}
