/*
 * Turns this object every frame to face the Nearest object found by the Player's WaypointFinder.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public WaypointFinder targetNearest;
    void Start()
    {
        targetNearest = GameObject.FindWithTag("Player").GetComponent<WaypointFinder>();
    }
    void Update()
    {
        transform.LookAt(targetNearest.Nearest.transform);
    }
}
