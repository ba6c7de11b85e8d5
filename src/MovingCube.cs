/*
 * Moves the object in a loop through waypoints built from its start position plus running offsets
 * from Movements, pausing WaitTime at each. The waiting flag gates Move: Delay holds it for
 * StartDelay at start, and WaypointReached holds it during each pause, then advances currentMove
 * and wraps to 0.
 */
using UnityEngine;
using System.Collections;

public class MovingCube : MonoBehaviour {

    public float Speed;
    public float WaitTime;
    private Transform myTransform;
    public Vector3[] Waypoints;
    public Vector3[] Movements = new Vector3[2];
    /// <summary>
    /// Starts at 1 because waypoint 0 is the start position itself.
    /// </summary>
    private int currentMove = 1;
    private bool waiting;
    public float StartDelay;
    private string player = "Player";

    void Start()
    {
        myTransform = transform;
        MakeWaypoints();
        StartCoroutine(Delay());
    }
    void Update()
    {
        Move();
    }
    void MakeWaypoints()
    {
        // One waypoint per Movements entry, each adding the previous entry's offset; with start
        // (0,0,0) and Movements {(0,2,0),(3,0,0)} the waypoints are (0,0,0) and (0,2,0).
        Waypoints = new Vector3[Movements.Length];
        for (int i = 0; i < Waypoints.Length; i++)         
        {
            if (i == 0)
                Waypoints[i] = myTransform.position;
            else
                Waypoints[i] = Waypoints[i - 1] + Movements[i - 1];
        }
    }
    void Move()
    {
        if (!waiting)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Waypoints[currentMove], Time.deltaTime * Speed);
            // The 0.1 tolerance counts as arrival; waiting is set at once when WaypointReached
            // starts, so later frames do not start it again.
            if (Vector3.Distance(myTransform.position, Waypoints[currentMove]) <= 0.1f)
            {
                if(!waiting)
                StartCoroutine(WaypointReached());
            }
        }
    }
    IEnumerator WaypointReached()
    {
        waiting = true;
        yield return new WaitForSeconds(WaitTime);
        CurrentWaypointPlus();
        waiting = false;
    }

    IEnumerator Delay()
    {
        waiting = true;
        yield return new WaitForSeconds(StartDelay);
        waiting = false;
    }

    void CurrentWaypointPlus()
    {
        currentMove = currentMove + 1;
        if (currentMove >= Waypoints.Length)
            currentMove = 0;
    }
}
