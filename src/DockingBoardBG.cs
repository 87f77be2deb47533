/*
 * Runs a board-matching puzzle in which six draggable boards each have a matching lander collider.
 * Start finds the persistent PersistentScript and FunctionCalls and swaps the label objects for
 * the system language. It also caches each board's MoveObject and lander, restores saved positions
 * on a return visit and queues an intro otherwise. The board scripts call Evaluate after each
 * drop. When every board sits in its own lander, Evaluate queues Congratulate, which loads level
 * 3; otherwise it queues hint strings. SavePositions and LoadPositions carry the board positions
 * between visits through persistent integer settings.
 */
using UnityEngine;

public class DockingBoardBG : BackgroundClassInteractive
{
    /// <summary>
    /// Set once all six boards are inside their landers. While it is true, Evaluate does nothing,
    /// so the win sequence is queued only once per scene load.
    /// </summary>
    bool success;

    MoveObject pbiscuitMO;
    MoveObject pdocksMO;
    MoveObject pmustardMO;
    MoveObject phowlsMO;
    MoveObject passertionMO;
    MoveObject ptwobyforeMO;
    Collider2D pbiscuitCol;
    Collider2D pdocksCol;
    Collider2D pmustardCol;
    Collider2D phowlsCol;
    Collider2D passertionCol;
    Collider2D ptwobyforeCol;
    Vector3 pbLandingzone;
    Vector3 pdLandingzone;
    Vector3 pmLandingzone;
    Vector3 phLandingzone;
    Vector3 paLandingzone;
    Vector3 ptLandingzone;
    Vector3 pbCurrentPos;
    Vector3 pdCurrentPos;
    Vector3 pmCurrentPos;
    Vector3 phCurrentPos;
    Vector3 paCurrentPos;
    Vector3 ptCurrentPos;

    /// <summary>
    /// Persistent settings store, found through PersistentTag in Start. It supplies the system
    /// language and holds the saved board positions.
    /// </summary>
    PersistentScript theAppInfos2;

    /// <summary>
    /// World positions of the six lander colliders. They share an index with mos: 0 biscuit, 1
    /// docks, 2 mustard, 3 howls, 4 assertion, 5 twobyfore.
    /// </summary>
    Vector3[] landingZones = new Vector3[6];
    int[] docked = new int[6];
    MoveObject[] mos = new MoveObject[6];

    void Start()
    {
        bool firstTime = false;
        for (int i = 0; i < 6; i++)
        {
            docked[i] = -1;
        }
        // The tag lookup runs only while theAppInfos2 is unset, and it reuses the inherited
        // persist field, which the FunctionCalls lookup below also uses.
        if (theAppInfos2 == null)
        {
            if (!persist)
            {
                persist = GameObject.FindGameObjectWithTag("PersistentTag");
            }
            if (persist)
            {
                theAppInfos2 = persist.GetComponent<PersistentScript>();
            }
        }
        string lan = theAppInfos2.GetTheSystemLanguage();
        // For DE, ES, FR or IT, the six numbered EN label objects and FixedEN are hidden and the
        // same-numbered objects for that language are shown; for example, EN3 is replaced by DE3.
        // Any other code leaves the English objects in place.
        if (!lan.Equals("EN"))
        {
            if (lan.Equals("DE"))
            {
                for (int i=1;i<7;i++)
                {
                    MakeInvisible("EN"+i, true);
                    MakeVisible("DE"+i);
                }
                MakeInvisible("FixedEN", true);
                MakeVisible("FixedDE");
            }
            else if (lan.Equals("ES"))
            {
                for (int i = 1; i < 7; i++)
                {
                    MakeInvisible("EN" + i, true);
                    MakeVisible("ES" + i);
                }
                MakeInvisible("FixedEN", true);
                MakeVisible("FixedES");
            }
            else if (lan.Equals("FR"))
            {
                for (int i = 1; i < 7; i++)
                {
                    MakeInvisible("EN" + i, true);
                    MakeVisible("FR" + i);
                }
                MakeInvisible("FixedEN", true);
                MakeVisible("FixedFR");
            }
            else if (lan.Equals("IT"))
            {
                for (int i = 1; i < 7; i++)
                {
                    MakeInvisible("EN" + i, true);
                    MakeVisible("IT" + i);
                }
                MakeInvisible("FixedEN", true);
                MakeVisible("FixedIT");
            }
        }
        if (theCalls == null)
        {
            if (persist == null)
            {
                persist = GameObject.FindGameObjectWithTag("PersistentTag");
            }
            if (persist)
            {
                theCalls = persist.GetComponent<FunctionCalls>();
            }
        }

        // These object names must match the scene exactly. Each MoveObject is stored both in its
        // own field and in mos at the fixed index that lines up with landingZones.
        pbiscuitMO = theCalls.GameObjectFind("The Wet Biscuit").GetComponent<MoveObject>();
        pdocksMO = theCalls.GameObjectFind("Scurillous Docks").GetComponent<MoveObject>();
        pmustardMO = theCalls.GameObjectFind("Port Mustard").GetComponent<MoveObject>();
        phowlsMO = theCalls.GameObjectFind("Guttering Howls").GetComponent<MoveObject>();
        passertionMO = theCalls.GameObjectFind("The Wild Assertion").GetComponent<MoveObject>();
        ptwobyforeMO = theCalls.GameObjectFind("HMS Twobyfore").GetComponent<MoveObject>();

        mos[0] = pbiscuitMO;
        mos[1] = pdocksMO;
        mos[2] = pmustardMO;
        mos[3] = phowlsMO;
        mos[4] = passertionMO;
        mos[5] = ptwobyforeMO;

        pbiscuitCol = theCalls.GameObjectFind("The Wet Biscuit Lander").GetComponent<Collider2D>();
        pdocksCol = theCalls.GameObjectFind("Scurillous Docks Lander").GetComponent<Collider2D>();
        pmustardCol = theCalls.GameObjectFind("Port Mustard Lander").GetComponent<Collider2D>();
        phowlsCol = theCalls.GameObjectFind("Guttering Howls Lander").GetComponent<Collider2D>();
        passertionCol = theCalls.GameObjectFind("The Wild Assertion Lander").GetComponent<Collider2D>();
        ptwobyforeCol = theCalls.GameObjectFind("HMS Twobyfore Lander").GetComponent<Collider2D>();

        // Only the lander transforms' positions are copied here, for CheckBoardPositionInClass;
        // Evaluate tests against the colliders themselves.
        landingZones[0] = pbiscuitCol.transform.position;
        landingZones[1] = pdocksCol.transform.position;
        landingZones[2] = pmustardCol.transform.position;
        landingZones[3] = phowlsCol.transform.position;
        landingZones[4] = passertionCol.transform.position;
        landingZones[5] = ptwobyforeCol.transform.position;

        // Positions are restored only when the board has been seen and SavePositions has run. In
        // every other case, including a board that was seen but never saved, the flag is set and
        // the intro plays.
        if (GetFlag("dockingBoardSeen") && GetFlag("dockingBoardPositionsSaved"))
        {
            LoadPositions();
        }
        else
        {
            SetFlag("dockingBoardSeen", true);
            firstTime = true;
        }
        if (firstTime)
        {
            // Touch is blocked at once, and then the queued wait and two strings come before the
            // queue unblocks touch.
            theCalls.BlockTouchEvents();
            QueueWait(1f);
            QueueDisplayStringWithNumber(4464);
            QueueDisplayStringWithNumber(4465);
            QueueUnblockTouchEvent();
        }

    }

    /// <summary>
    /// Reached through QueueInvokeInThisObject after a win. It queues three strings and a wait, and
    /// then the load of level 3.
    /// </summary>
    public void Congratulate()
    {
        QueueDisplayStringWithNumber(4461);
        QueueDisplayStringWithNumber(4462);
        QueueDisplayStringWithNumber(4463);
        QueueWait(2f);
        QueueLevelLoad(3);
    }

    /// <summary>
    /// Box test on x and y only, with z ignored. For example, (1.0, 2.0) and (1.5, 2.2) differ by
    /// 0.5 and 0.2, which is inside the 0.6 by 0.3 box, so the result is true. A y gap of exactly
    /// 0.3 is already false, because the test is strict.
    /// </summary>
    public bool IsInVicinityOf(Vector3 a, Vector3 b)
    {
        if ((Mathf.Abs(a.x - b.x) < 0.6f) && Mathf.Abs(a.y - b.y) < 0.3f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rebuilds each board position by dividing the integer settings written by SavePositions by
    /// 1000, with z always set to 20. Each board receives its target with 0.5 before Unsuspend is
    /// called. Nothing happens if theAppInfos2 was not found.
    /// </summary>
    public void LoadPositions()
    {
        if (theAppInfos2)
        {
            Vector3 pbiscuitV3 = new Vector3((float)theAppInfos2.GetSetting("dbBiscuitPosX") / 1000f, (float)theAppInfos2.GetSetting("dbBiscuitPosY") / 1000f, 20f);
            pbiscuitMO.SetTargetPosition(pbiscuitV3, 0.5f);
            pbiscuitMO.Unsuspend();
            Vector3 pdocksV3 = new Vector3((float)theAppInfos2.GetSetting("dbDocksPosX") / 1000f, (float)theAppInfos2.GetSetting("dbDocksPosY") / 1000f, 20f);
            pdocksMO.SetTargetPosition(pdocksV3, 0.5f);
            pdocksMO.Unsuspend();
            Vector3 pmustardV3 = new Vector3((float)theAppInfos2.GetSetting("dbMustardPosX") / 1000f, (float)theAppInfos2.GetSetting("dbMustardPosY") / 1000f, 20f);
            pmustardMO.SetTargetPosition(pmustardV3, 0.5f);
            pmustardMO.Unsuspend();
            Vector3 phowlsV3 = new Vector3((float)theAppInfos2.GetSetting("dbHowlsPosX") / 1000f, (float)theAppInfos2.GetSetting("dbHowlsPosY") / 1000f, 20f);
            phowlsMO.SetTargetPosition(phowlsV3, 0.5f);
            phowlsMO.Unsuspend();
            Vector3 passertionV3 = new Vector3((float)theAppInfos2.GetSetting("dbAssertionPosX") / 1000f, (float)theAppInfos2.GetSetting("dbAssertionPosY") / 1000f, 20f);
            passertionMO.SetTargetPosition(passertionV3, 0.5f);
            passertionMO.Unsuspend();
            Vector3 ptwobyforeV3 = new Vector3((float)theAppInfos2.GetSetting("dbTwoByForePosX") / 1000f, (float)theAppInfos2.GetSetting("dbTwoByForePosY") / 1000f, 20f);
            ptwobyforeMO.SetTargetPosition(ptwobyforeV3, 0.5f);
            ptwobyforeMO.Unsuspend();
        }
    }
    /// <summary>
    /// Stores x and y of each board as thousandths in int settings. The cast truncates toward zero,
    /// so x = 1.23456 is saved as 1234 and comes back as 1.234, and z is not kept. Setting
    /// dockingBoardPositionsSaved lets Start call LoadPositions on the next visit.
    /// </summary>
    public void SavePositions()
    {
        Vector3 pbiscuitV3 = pbiscuitMO.GetPosition();
        Vector3 pdocksV3 = pdocksMO.GetPosition();
        Vector3 pmustardV3 = pmustardMO.GetPosition();
        Vector3 phowlsV3 = phowlsMO.GetPosition();
        Vector3 passertionV3 = passertionMO.GetPosition();
        Vector3 ptwobyforeV3 = ptwobyforeMO.GetPosition();

        theAppInfos2.SetSetting("dbBiscuitPosX", (int)(pbiscuitV3.x * 1000));
        theAppInfos2.SetSetting("dbBiscuitPosY", (int)(pbiscuitV3.y * 1000));
        theAppInfos2.SetSetting("dbDocksPosX", (int)(pdocksV3.x * 1000));
        theAppInfos2.SetSetting("dbDocksPosY", (int)(pdocksV3.y * 1000));
        theAppInfos2.SetSetting("dbMustardPosX", (int)(pmustardV3.x * 1000));
        theAppInfos2.SetSetting("dbMustardPosY", (int)(pmustardV3.y * 1000));
        theAppInfos2.SetSetting("dbHowlsPosX", (int)(phowlsV3.x * 1000));
        theAppInfos2.SetSetting("dbHowlsPosY", (int)(phowlsV3.y * 1000));
        theAppInfos2.SetSetting("dbAssertionPosX", (int)(passertionV3.x * 1000));
        theAppInfos2.SetSetting("dbAssertionPosY", (int)(passertionV3.y * 1000));
        theAppInfos2.SetSetting("dbTwoByForePosX", (int)(ptwobyforeV3.x * 1000));
        theAppInfos2.SetSetting("dbTwoByForePosY", (int)(ptwobyforeV3.y * 1000));

        SetFlag("dockingBoardPositionsSaved", true);
    }
    public void Evaluate()
    {
        if (!success)
        {
            Vector3 pbiscuitV3 = pbiscuitMO.GetPosition();
            Vector3 pdocksV3 = pdocksMO.GetPosition();
            Vector3 pmustardV3 = pmustardMO.GetPosition();
            Vector3 phowlsV3 = phowlsMO.GetPosition();
            Vector3 passertionV3 = passertionMO.GetPosition();
            Vector3 ptwobyforeV3 = ptwobyforeMO.GetPosition();

            // Each board is tested only against its own lander, in x and y. A board lying in
            // another board's lander does not count.
            bool pbiA = pbiscuitCol.OverlapPoint(new Vector2(pbiscuitV3.x, pbiscuitV3.y));
            bool pdiA = pdocksCol.OverlapPoint(new Vector2(pdocksV3.x, pdocksV3.y));
            bool pmiA = pmustardCol.OverlapPoint(new Vector2(pmustardV3.x, pmustardV3.y));
            bool phiA = phowlsCol.OverlapPoint(new Vector2(phowlsV3.x, phowlsV3.y));
            bool paiA = passertionCol.OverlapPoint(new Vector2(passertionV3.x, passertionV3.y));
            bool ptiA = ptwobyforeCol.OverlapPoint(new Vector2(ptwobyforeV3.x, ptwobyforeV3.y));

            // All six boards must overlap their landers in the same call for the win.
            if (pbiA && pdiA && pmiA && phiA && paiA && ptiA)
            {
                success = true;
            }
            // On the win path, knowsRightShip is set, touch is blocked, and Congratulate is
            // invoked through the queue after a wait.
            if (success)
            {
                SetFlag("knowsRightShip", true);
                QueueBlockTouchEvent();
                QueueWait(2f);
                QueueInvokeInThisObject("Congratulate");
            }
            else
            {
                // Counts three fixed board pairs that sit on roughly the same row, with the first
                // board near x = 1 and the second near x = 5.7. For example, biscuit at (1.2, 2.0)
                // and mustard at (5.5, 2.3) pass: the y gap is 0.3 < 0.5 and both x offsets are
                // 0.2 < 1.
                int correctTriples = 0;
                if ((Mathf.Abs(pbiscuitV3.y - pmustardV3.y) < 0.5f) && Mathf.Abs((pbiscuitV3.x - 1)) < 1 && System.Math.Abs((pmustardV3.x - 5.7)) < 1)
                {
                    correctTriples++;
                }
                if ((Mathf.Abs(ptwobyforeV3.y - pdocksV3.y) < 0.5f) && Mathf.Abs((ptwobyforeV3.x - 1)) < 1 && System.Math.Abs((pdocksV3.x - 5.7)) < 1)
                {
                    correctTriples++;
                }
                if ((Mathf.Abs(passertionV3.y - phowlsV3.y) < 0.5f) && Mathf.Abs((passertionV3.x - 1)) < 1 && System.Math.Abs((phowlsV3.x - 5.7)) < 1)
                {
                    correctTriples++;
                }
                // When all three pairs are in place but the boards are not all in their landers,
                // one fixed string is queued and the row hints below are skipped.
                if (correctTriples == 3)
                {
                    QueueDisplayStringWithNumber(4914);
                }
                else
                {
                    // Each board is placed by row and column. It is on a row when its y lies
                    // within 0.5 of -2.5, 1 or 2. On a row with x > 3 it counts in noyes, with 0 <
                    // x <= 3 in yesno, and anywhere else in neither. For example, (4, 1.8) adds to
                    // noyes and (1, -2.2) adds to yesno.
                    int yesno = 0;
                    int noyes = 0;
                    for (int i = 0; i < 6; i++)
                    {
                        Vector3 ps = mos[i].GetPosition();
                        bool line = (Mathf.Abs(ps.y + 2.5f) < 0.5f ||
                                     Mathf.Abs(ps.y - 2f) < 0.5f ||
                                     Mathf.Abs(ps.y - 1f) < 0.5f);
                        if (ps.x > 3f && line)
                        {
                            noyes++;
                        }
                        else
                        {
                            if (ps.x > 0f && line)
                            {
                                yesno++;
                            }
                        }
                        // The two counters together rise by at most one per board, so both can
                        // reach 3 only at the sixth board. This hint is therefore queued at most
                        // once per call.
                        if (yesno == 3 && noyes == 3)
                        {
                            int r = 0;
                            r = Random.Range(1, 3);
                            if (r == 3)
                            {
                                r = 2;
                            }
                            // One of two hint strings is chosen at random.
                            if (r == 1)
                            {
                                QueueDisplayStringWithNumber(4596);
                            }
                            else
                            {
                                QueueDisplayStringWithNumber(4598);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Queues a string for each landing zone whose 2D distance from pos is under 0.5. Zones 0 and 2
    /// share one string, 1 and 5 another, and 3 and 4 a third. A pos of exactly Vector3.zero skips
    /// the check, and landing zones that lie close together can each queue a string for the same
    /// pos.
    /// </summary>
    public void CheckBoardPositionInClass(Vector3 pos)
    {
        if (pos != Vector3.zero)
        {
            Vector2 poV2 = new Vector2(pos.x, pos.y);
            for (int i = 0; i < 6; i++)
            {
                Vector3 lz = landingZones[i];
                Vector2 lzV2 = new Vector2(lz.x, lz.y);
                if (System.Math.Abs(Vector2.Distance(lzV2, poV2)) < 0.5f)
                {
                    switch (i)
                    {
                        case 0:
                            QueueDisplayStringWithNumber(4614);
                            break;
                        case 1:
                            QueueDisplayStringWithNumber(4613);
                            break;
                        case 2:
                            QueueDisplayStringWithNumber(4614);
                            break;
                        case 3:
                            QueueDisplayStringWithNumber(4612);
                            break;
                        case 4:
                            QueueDisplayStringWithNumber(4612);
                            break;
                        case 5:
                            QueueDisplayStringWithNumber(4613);
                            break;
                    }
                }
            }
        }

        // Queued after any strings, whether or not a zone matched. The board scripts' Examine
        // handlers turn mouseovers off, and ActivateMouseovers turns them back on through theGui.
        QueueInvokeInThisObject("ActivateMouseovers");
    }
    private void  ActivateMouseovers()
    {
        theGui.ActivateMouseovers();
    }

    /// <summary>
    /// Leaves through the BackgroundEventsClass on the persistent object, with the same level 3
    /// arguments the back button uses, but does not call SavePositions first.
    /// </summary>
    public void ChangeRoom()
    {
        BackgroundEventsClass be=theAppInfos2.gameObject.GetComponent<BackgroundEventsClass>();
        be.LoadLevelForApp(3, false, 1f);
    }
}
