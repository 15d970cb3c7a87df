/*
 * Collects the checkpoint chain on the player and tracks the current target and its distance;
 * Waypoint updates the target as checkpoints are passed.
 */
using UnityEngine;
using System.Collections.Generic;
public class WaypointFinder : MonoBehaviour
{
    public List<GameObject> Points = new List<GameObject>();
    public GameObject Nearest, LastNearest;
    public Vector3 StartPos;
    private bool find = true;
    private int i = 1;
    public float Mesafe;



    void Start()
    {
        StartPos = transform.position;
        // Finds "Cylinder(1", "Cylinder(2" and so on, hiding each, and stops at the first missing
        // number, so the numbering must run without gaps from 1.
        while (find)
        {
            if (GameObject.Find("Cylinder(" + i))
            {
                Points.Add(GameObject.Find("Cylinder(" + i));
                GameObject.Find("Cylinder(" + i).GetComponent<MeshRenderer>().enabled = false;
                i++;
            }
            else
            {
                find = false;
                break;
            }
        }
        Mesafe = float.MaxValue;
        foreach (var t in Points)
        {
            // Because of the >= comparison, the later of equally close points wins. Only this
            // nearest point is made visible.
            if (Mesafe >= Vector3.Distance(t.transform.position, this.gameObject.transform.position))
            {
                Mesafe = Vector3.Distance(t.transform.position, this.gameObject.transform.position);
                Nearest = t;
            }
        }
        if (Nearest != null)
        {
            Nearest.GetComponent<MeshRenderer>().enabled = true;
        }
    }
    void Update()
    {
        if (Nearest != null)
        {
            Mesafe = Vector3.Distance(Nearest.transform.position, this.transform.position);
        }
    }
}
