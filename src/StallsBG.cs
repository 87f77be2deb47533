/*
 * Sets up the stall scene on start from flags. It records the first visit, shows HorseshoeHab only
 * while habernaraShoed is set and admiralWonRace is not, and picks the Cavendish and Fou
 * animations. Once admiralWonRace is set, Cavendish idles and Woebegone plays Appear. Touch events
 * are unblocked last.
 */
using UnityEngine;
public class StallsBG : BackgroundClassInteractive
{
    void Start()
    {
        // Basics
        if (GetFlag("beenHereBefore") == false)
        {
            SetFlag("beenHereBefore", true);
        }
        // Habernara horseshoe
        if ((GetFlag("habernaraShoed")) && (!GetFlag("admiralWonRace")))
        {
            MakeVisible("HorseshoeHab");
        }
        else
        {
            MakeInvisible("HorseshoeHab", true);
        }
        // Cavendish
        bool tempAdmiralWonRace = GetFlag("admiralWonRace");
        // admiralWonRace is read once and reused for Cavendish, Fou and Woebegone.
        if ((GetFlag("cavendishHot")) && (!tempAdmiralWonRace))
        {
            DoAnimationForObject("ModifiedInteract", "Cavendish");
        }
        else
        {
            DoAnimationForObject("Idle", "Cavendish");
        }
        // Fou
        if ((GetFlag("fouDoped")) && (!tempAdmiralWonRace))
        {
            DoAnimationForObject("ModifiedAppear", "Fou");
        }
        // Fou has no else branch, so without fouDoped, or after the admiral has won, its animation
        // is left as it was.
        if (tempAdmiralWonRace)
        {
            Animate("Woebegone", "Appear", false);
        }
        ObjectInteractive.theCalls.UnblockTouchEvents();
    }
}
