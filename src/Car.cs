/*
 * Drives a NavMeshAgent along a chain of WP waypoints, treating the segment from pustWP to
 * currentWP as a road line. Each frame it takes the squared distance from the car to its
 * projection on that line. Beyond 16 (4 units) it steers back toward a point on the line;
 * otherwise it heads for currentWP and advances to the next waypoint once within 4.5 units. A car
 * too far from spawner.car destroys itself and decrements the spawner's count.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public NavMeshAgent agent;
    public int MaxDistance;
    public Transform currentWP;
    public Transform pustWP;
    public spawnbotonwp spawner;

    private bool OnRoad;
    private Vector3 currentVector;
    private float distanceToLine;
    private bool once;
    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Start()
    {
        if (Vector3.Distance(transform.position, spawner.car.transform.position) > spawner.maxDistanse)
        {
            spawner.currentCountBot--;
            Destroy(gameObject);
        }
    }

    void Update()
    {
        Vector3 vectorPustWPcurrentWP = currentWP.position - pustWP.position;
        Vector3 vectorPustWPtransform = transform.position - pustWP.position;
        // The projection plus pustWP is the nearest point on the infinite line through both
        // waypoints. Using the squared distance means the threshold of 16 corresponds to 4 units.
        distanceToLine = Vector3.SqrMagnitude(transform.position - (Vector3.Project(vectorPustWPtransform, vectorPustWPcurrentWP) + pustWP.position));
        Debug.DrawLine(transform.position, Vector3.Project(vectorPustWPtransform, vectorPustWPcurrentWP) + pustWP.position, Color.green);
        if (distanceToLine > 16f)
        {
            OnRoad = false;
        }
        else
        {
            OnRoad = true;
        }
            if (!OnRoad)
            {
                
                // Scaling the projection by 1.25 aims further along the line than the car's foot
                // point. For example, 8 units along becomes 10, so the car rejoins the road ahead
                // of itself.
                currentVector = Vector3.Project(vectorPustWPtransform, vectorPustWPcurrentWP)*1.25f + pustWP.position;
                if (agent.remainingDistance < 3)
                {
                    OnRoad = true;
                }
            }
            else
            {
                currentVector = currentWP.position;
                if ((Vector3.Distance(transform.position, currentWP.position) < 4.5f))
                {
                    pustWP = currentWP;
                    // Always takes the first successor, so cars never branch.
                    currentWP = currentWP.GetComponent<WP>().next_wps[0];
                    if (Vector3.Distance(transform.position, spawner.car.transform.position) > spawner.maxDistanse)
                    {
                        spawner.currentCountBot--;
                        Destroy(gameObject);
                    }
                }
            }
        agent.SetDestination(currentVector);
    }
}
