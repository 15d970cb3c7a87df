/*
 * Moves the car along x between a platform and an elevator, following the comeUp and comeDown
 * flags, which this file only reads. Start registers the instance in ButtonManagement.carGO and
 * turns the EasyTouch joystick off. Update does nothing until MovingLock runs. comeDown takes
 * priority: it hides the CarEditor items and the joystick, turns Turn back to a y angle of 0,
 * drives right to x = 4, then parents the car to the elevator. comeUp drives left to x = -5, then
 * parents the car to DynamicPlatform and sets locked, which shows the items and the joystick.
 */
using UnityEngine;

public class CarGoPosition : MonoBehaviour {
    public bool moving;
    public bool comeUp;
    public bool comeDown;
    public bool movingLocked=false;
    public GameObject ElevatorObject;
    public bool locked = false;
    GameObject Turn;
    GameObject MoveJoystick;
    CarEditor PanelItem;
void Start () {
        ButtonManagement.carGO= this;
        Turn = GameObject.Find("Turn");
        movingLocked = false;
        // Update stays idle until this fires, about 2 seconds after Start.
        Invoke("MovingLock",2f);
        MoveJoystick= GameObject.Find("EasyTouch");
        MoveJoystick.GetComponent<EasyTouch>().enabled =false;
        PanelItem =GameObject.Find("PanelItem").GetComponent<CarEditor>();
    }
    void MovingLock()
    {
        movingLocked = true;
    }
    void Update () {
		if(movingLocked)
        {
            if (comeDown)
            {
               
                PanelItem.SetVisibility(false);
                MoveJoystick.GetComponent<EasyTouch>().enabled = false;
                // Euler y is reported in 0–360, so this branch is skipped within 1 degree of 0 on
                // either side.
                if (Turn.transform.eulerAngles.y > 1f && Turn.transform.eulerAngles.y < 359f)
                {
                    iTween.RotateUpdate(Turn, new Vector3(Turn.transform.eulerAngles.x, 0f, Turn.transform.eulerAngles.z), 70f * Time.deltaTime);
                }
                else if (transform.position.x < 4f)
                {
                    // The car moves at 5 units per second whatever the frame rate, so going from x
                    // = -5 to 4 takes about 1.8 seconds.
                    transform.position = new Vector3(transform.position.x + 5f * Time.deltaTime, transform.position.y, transform.position.z);
                }
                else
                {
                    if (ElevatorObject == null)
                    {
                        ElevatorObject = GameObject.Find("Elevator");
                    }
                    transform.parent = ElevatorObject.transform;
                    // With locked cleared, the else branch no longer re-shows the items after
                    // comeDown is turned off.
                    locked = false;
                    CameraManager.Index = 0;
                }
            }
            else
            {
                if (comeUp)
                {
                    if (transform.position.x > -5f)
                    {
                        CameraManager.Index = 1;
                        transform.position = new Vector3(transform.position.x - 5f * Time.deltaTime, transform.position.y, transform.position.z);
                    }
                    else
                    {
                        locked = true;
                        gameObject.transform.parent = GameObject.Find("DynamicPlatform").transform;
                    }
                }
                if(locked)
                {
                    PanelItem.SetVisibility(true);
                    MoveJoystick.GetComponent<EasyTouch>().enabled = true;
                }
            }
        }
	}
}
