/*
 * Runs the courtroom scene. Start takes the map away from the player through a flag, the GUI and
 * the inventory, hides the pull tabs, blocks touch and schedules the Trilby animations. RoomLoad
 * turns touch back on and opens the courtroom dialogue loop. FinalSentences builds a long scripted
 * run of animations, waits, strings, an object move and a sound, and then loads level 10.
 */
using UnityEngine;

public class CourtRoomBG : BackgroundClassInteractive
{
	void Start()
    {
        SetFlag("courtVerbose", true);
        // Invoke finds SitCat by its name, so renaming the method breaks this call. SitCat runs 4
        // seconds later and then schedules TurnCat 2 seconds after that.
        Invoke("SitCat", 4.0f);
        // RoomLoad is the shown method that unblocks touch again.
        theCalls.BlockTouchEvents();
        // The map is removed in three places: the gotMap flag, the GUI map and the Map inventory
        // item.
        SetFlag("gotMap", false);
        NCGUI.DisableMap();
        RemoveFromInventory("Map");
        NCGUI.SetPullTabsActiveState(false);
    }

    private void SitCat()
    {
        QueueAnimationWithNameForObjectName("Appear", "Trilby");
        Invoke("TurnCat", 2f);
    }

    private void TurnCat()
    {
        QueueAnimationWithNameForObjectName("Interact", "Trilby");
    }

    /// <summary>
    /// Pull tabs are hidden again here as well as in Start.
    /// </summary>
    public override void RoomLoad()
    {
        NCGUI.SetPullTabsActiveState(false);
        theCalls.UnblockTouchEvents();
        QueueDoDialogue("dCourtroom_loop");
    }

    public void FinalSentences()
    {
        QueueBlockTouchEvent();
        QueueAnimationWithNameForObjectName("ModifiedAppear", "Groat");
        QueueWait(0.2f);
        QueueDisplayStringWithNumber(1833);
        QueueDisplayStringWithNumber(1834);
        QueueDisplayStringWithNumber(1835);
        QueueWait(0.1f);
        QueueAnimationWithNameForObjectName("ModifiedInteract", "Zandt");
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(1836);
        QueueDisplayStringWithNumber(1837);
        QueueDisplayStringWithNumber(1838);
        QueueDisplayStringWithNumber(1839);
        QueueWait(0.2f);
        QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Zandt");
        QueueWait(1.0f);      
        QueueDisplayStringWithNumber(1840);
        QueueDisplayStringWithNumber(1841);
        QueueWait(0.5f);
        QueueBlockTouchEvent();
        QueueAnimationWithNameForObjectName("Alt1", "Groat");
        QueueWait(1.5f); 
        QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Groat");
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(1842);
        QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Zandt");
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(1843);
        QueueDisplayStringWithNumber(1844);
        QueueDisplayStringWithNumber(1845);
        QueueDisplayStringWithNumber(1846);
        QueueDisplayStringWithNumber(1847);
        QueueWait(0.2f);     
        QueueBlockTouchEvent();
        QueueAnimationWithNameForObjectName("ModifiedInteract", "Groat");
        QueueWait(1.1f);
        QueueDisplayStringWithNumber(1848);
        QueueAnimationWithNameForObjectName("ModifiedAppear", "Groat");
        QueueAnimationWithNameForObjectName("Alt1", "Zandt");
        QueueWait(1.0f);
        QueueMoveObjectToPosition("Zandt", new Vector3(-14.71f, -5.11f, 21.9f), 9f);
        QueueDisplayStringWithNumber(1849);
        QueueDisplayStringWithNumber(1850);
        QueueDisplayStringWithNumber(1851);
        QueueDisplayStringWithNumber(1852);
        QueueBlockTouchEvent();

        // Unlike the steps around it, this is a direct call and not a Queue call, so it executes
        // while FinalSentences is still building the sequence.
        SetValueForSetting("cutscene", 7);
        QueueAnimationWithNameForObjectName("Alt2", "Lowman");
        QueueWait(0.2f);
        QueuePlaySoundFromAudioFolder("Crod4590");
        QueueAnimationWithNameForObjectName("Alt2", "Rehab");
        QueueWait(1.5f);
        QueueBlockTouchEvent();      
        // The level load is the last step, issued after the final touch block.
        theCalls.QueueLevelLoad(10, 0.5f);
    }
}
