/*
 * Raises the door 5 units at speed per second, starting one second after Start, as long as an
 * object named Elevator can be found; once none is found, the door destroys itself. open is
 * static, so every Door shares it and each Start resets it.
 */
using UnityEngine;

public class Door : MonoBehaviour {

    public static bool open;
    public Vector3 nextPos;
    public float speed;
	// Use this for initialization
	void Start () {
        open = false;
        nextPos=new Vector3(this.transform.position.x,this.transform.position.y+5,this.transform.position.z);
        Invoke("StartGame", 1f);
	}

    void StartGame()
    {
        open = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (open)
        {
            if (GameObject.Find("Elevator") != null)
            {
                if (this.transform.position.y < nextPos.y)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + speed * Time.deltaTime, this.transform.position.z);
                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
	}
}
