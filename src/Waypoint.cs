/*
 * Advances a looping checkpoint chain. When the player comes within 20 units of the visible
 * checkpoint, it counts the pass in the GText label, plays a sound, shows the next checkpoint and
 * hides itself.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class Waypoint : MonoBehaviour
{
    GameObject Player;
    void Start()
    {
        Player = Player ?? GameObject.FindWithTag("Player");
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, Player.transform.position) < 20f && GetComponent<MeshRenderer>().enabled)
        {
            var baseName = gameObject.name.Split('(')[0];
            // Names are split around "(" into a base and an index, so "Cylinder(5" gives
            // "Cylinder" and 5. Past the last of WaypointFinder's points, the index wraps to 1.
            var nextIndex = gameObject.name.Split('(')[1].ToInt();
            nextIndex++;
            if (nextIndex > Player.GetComponent<WaypointFinder>().Points.Count)
            {
                nextIndex = 1;
            }
            var count = GameObject.Find("GText").GetComponent<Text>().text.ToInt();
            count++;
            GameObject.Find("GText").GetComponent<Text>().text = count.ToString();
            this.audio.Play();
            var next = Player.GetComponent<WaypointFinder>().Points.SingleOrDefault(t => t.gameObject.name == (baseName + "(" + nextIndex.ToString()));
            next.GetComponent<MeshRenderer>().enabled = true;
            Player.GetComponent<WaypointFinder>().LastNearest = Player.GetComponent<WaypointFinder>().Nearest;
            Player.GetComponent<WaypointFinder>().Nearest = next;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
