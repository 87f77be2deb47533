/*
 * Holds one step of a path: a target position, the walkway object it belongs to, and flags marking
 * whether the step begins or ends the path, all freely settable afterwards.
 */
using UnityEngine;

public class PathFragment {

    public PathFragment(Vector3 goal, GameObject goalGO, bool start, bool end)
    {
        GoalVector = goal;
        GoalWalkWay = goalGO;
        StartFragment = start;
        EndFragment = end;
    }

    /// <summary>
    /// The shorter overloads set any omitted flag to false, so a fragment is neither start nor end
    /// unless stated.
    /// </summary>
    public PathFragment(Vector3 goal, GameObject goalGO, bool start)
    {
        GoalVector = goal;
        GoalWalkWay = goalGO;
        StartFragment = start;
        EndFragment = false;
    }

    public PathFragment(Vector3 goal, GameObject goalGO)
    {
        GoalVector = goal;
        GoalWalkWay = goalGO;
        StartFragment = false;
        EndFragment = false;
    }

    public Vector3 GoalVector
    {
            get;
            set;
    }

    public GameObject GoalWalkWay
    {
        get;
        set;
    }

    public bool StartFragment
    {
        get;
        set;
    }

    public bool EndFragment
    {
        get;
        set;
    }
}
