/*
 * Chases a target using the Seeker path service and a Rigidbody2D. BeginChase schedules UpdatePath
 * repeatedly, and UpdatePath requests a new path only when the previous request is done.
 * OnPathComplete stores the path and resets the waypoint index, and FixedUpdate steers toward the
 * current waypoint. EndChase cancels the repeats, zeroes velocity and drops the path.
 */
using UnityEngine;
using Pathfinding;

public class EnemyAI : MonoBehaviour
{
    [SerializeField]
    private float speed = 200;
    [SerializeField]
    private float nextWaypointDistance = 0.5f;

    [SerializeField]
    private float timeBetweenPaths = 0.05f;

    [SerializeField]
    private Transform target;

    private Path path;
    private int currentWaypoint;
    bool reachedEndOfPath;
    private Seeker seeker;
    private Rigidbody2D rb;

    private Animator animator;

    private Vector2 directionToMakeStep;

    private void Awake()
    {
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    public void BeginChase()
    {
        animator.SetBool("Walking", true);
        // With the default of 0.05 seconds, a new path is requested up to twenty times per second.
        InvokeRepeating("UpdatePath", 0, timeBetweenPaths);
    }

    public void EndChase()
    {
        animator.SetBool("Walking", false);
        CancelInvoke("UpdatePath");
        rb.velocity = Vector2.zero;
        path = null;
    }

    /// <summary>
    /// Paths with an error are discarded, leaving the previous path in use.
    /// </summary>
    private void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }

    private void UpdatePath()
    {
        if (seeker.IsDone())
        {
            seeker.StartPath(transform.localPosition, target.transform.localPosition, OnPathComplete);
        }
    }


    private void FixedUpdate()
    {
        if (path != null)
        {
            if (currentWaypoint < path.vectorPath.Count)
            {
                // No velocity is set for waypoint 0. The index moves past it, and past later
                // waypoints, once within nextWaypointDistance.
                if (currentWaypoint != 0)
                {
                    directionToMakeStep = (path.vectorPath[currentWaypoint] - transform.position).normalized;
                    // Speed is scaled by the step time, so with speed 200 and a 0.02-second
                    // physics step the velocity magnitude is 4.
                    rb.velocity = directionToMakeStep * speed * Time.deltaTime;
                    animator.SetFloat("LastHorizontal", directionToMakeStep.x);
                    animator.SetFloat("LastVertical", directionToMakeStep.y);
                }

                if (Vector2.Distance(transform.localPosition, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
                {
                    currentWaypoint++;
                }
            }
        }
    }

    public void StopMoving()
    {
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
    }

    /// <summary>
    /// Setting None and then FreezeRotation leaves only rotation frozen, undoing the FreezeAll set
    /// by StopMoving.
    /// </summary>
    public void ContinueMoving()
    {
        rb.constraints = RigidbodyConstraints2D.None;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

}
