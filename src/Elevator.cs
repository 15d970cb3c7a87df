/*
 * Moves a platform carrying a car between three marker positions and swaps cars when stepped
 * sideways. Update eases the platform toward the point for state p. GoRight and GoLeft, from the
 * arrow keys or other callers, send this platform out, destroy it two seconds later and spawn a
 * new platform with the next or previous car from GarageManager.Cars, which its own Start sends to
 * the stand point. aktif and deaktive gate further moves.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    /// <summary>
    /// CREATE targets the left marker, STAND the middle one and DESTROY the right one.
    /// </summary>
    public enum POS
    { 
        POS_CREATE,
        POS_STAND,
        POS_DESTROY,
    }

    public Vector3 leftPos;
    public Vector3 middlePos;
    public Vector3 rightPos;
    public bool aktif;
    public GameObject MoveJoystick;
    public float Speed;
    /// <summary>
    /// Set once this platform starts leaving, so it takes no second swap.
    /// </summary>
    public bool deaktive;
    public POS p;
 
    private void SetActive()
    {
        aktif = true;
    }


    
    void Start()
    {
        MoveJoystick = GameObject.Find("MoveJoystick");
        // Sideways moves are ignored for the first 1.2 seconds.
        Invoke("SetActive", 1.2f);
        p = POS.POS_STAND;
        leftPos = GameObject.Find("ElevatorPosCreate").transform.position;
        rightPos = GameObject.Find("ElevatorPosRemove").transform.position;
        middlePos = GameObject.Find("ElevatorPosStand").transform.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            GoLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            GoRight();
        }


        switch (p)
        {
            case POS.POS_CREATE:
                // Slerp by Speed * deltaTime covers a fraction of the remaining gap each frame,
                // slowing near the target.
                this.transform.position = Vector3.Slerp(this.gameObject.transform.position, leftPos, Speed * Time.deltaTime);
                break;
            case POS.POS_STAND:
                this.transform.position = Vector3.Slerp(this.gameObject.transform.position, middlePos, Speed * Time.deltaTime);
                break;
            case POS.POS_DESTROY:
                this.transform.position = Vector3.Slerp(this.gameObject.transform.position, rightPos, Speed * Time.deltaTime);
                break;
            default:
                break;
        }
        
    }

    public void GoRight()
    {
        if (!deaktive)
        {
            if (aktif)
            {
                // A platform at the left point only moves to the stand.
                if (p == POS.POS_CREATE)
                {
                    p = POS.POS_STAND;
                }
                else if (p == POS.POS_STAND)
                {
                    // The outgoing platform slides right while the new one starts at the left
                    // point.
                    GarageManager.Index++;
                    p = POS.POS_DESTROY;
                    deaktive = true;
                    Invoke("DestroyHim", 2f);
                 
                    var t = (GameObject)Instantiate(GarageManager.ElevatorObject, leftPos, this.transform.rotation);
                    var createObj = (GameObject)Instantiate(GarageManager.Cars[GarageManager.Index].I, leftPos, GarageManager.Cars[GarageManager.Index].I.transform.rotation);
                    createObj.name = GarageManager.Cars[GarageManager.Index].I.gameObject.name;
                    CameraManager.SelectedCarReference = createObj.GetComponent<Car>();
                    t.name = GarageManager.ElevatorObject.name;
                    createObj.transform.parent = t.transform;
                    // The car is placed relative to the new platform so it rides with it.
                    createObj.transform.localPosition = new Vector3(4f, 0.35f, 0);
                    createObj.AddComponent<CarGoPosition>();
                    createObj.GetComponent<CarGoPosition>().ElevatorObject = t;
                    createObj.transform.localEulerAngles = new Vector3(0, -90, 0);
                    ButtonManagement.ManagedObject = t;
                    // Instantiate copied deaktive = true from this platform; clearing it lets the
                    // new platform take input.
                    t.GetComponent<Elevator>().deaktive = false;
                    // The button manager now shows the new car's name and stats.
                    GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetText(GarageManager.Cars[GarageManager.Index].Name);
                    GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetSlider(GarageManager.Cars[GarageManager.Index].Power, GarageManager.Cars[GarageManager.Index].Speed, GarageManager.Cars[GarageManager.Index].Drift);



                }
            }
        }
    }

    public void GoLeft()
    {
        if (!deaktive)
        {
            if (aktif)
            {
                // Going left works only from the stand: the outgoing platform slides left and the
                // new one comes in from the right point.
                if (p == POS.POS_STAND)
                {
                    GarageManager.Index--;
                    p = POS.POS_CREATE;
                    deaktive = true;
                    Invoke("DestroyHim", 2f);


                    var t = (GameObject)Instantiate(GarageManager.ElevatorObject, rightPos, this.transform.rotation);
                    // The car spawns at the left point, but the local position set below puts it
                    // on the new platform.
                    var createObj = (GameObject)Instantiate(GarageManager.Cars[GarageManager.Index].I, leftPos, GarageManager.Cars[GarageManager.Index].I.transform.rotation);
                    createObj.name = GarageManager.Cars[GarageManager.Index].I.name;
                    t.name = GarageManager.ElevatorObject.name;
                    CameraManager.SelectedCarReference = createObj.GetComponent<Car>();
                    createObj.transform.parent = t.transform;
                    createObj.transform.localPosition = new Vector3(4f, 0.35f, 0);
                    createObj.AddComponent<CarGoPosition>();
                    createObj.GetComponent<CarGoPosition>().ElevatorObject = t;
                    createObj.transform.localEulerAngles = new Vector3(0, -90, 0);
                    t.GetComponent<Elevator>().deaktive = false;
                    ButtonManagement.ManagedObject = t;
                    GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetText(GarageManager.Cars[GarageManager.Index].Name);
                    GameObject.Find("ButtonManager").GetComponent<ButtonManagement>().SetSlider(GarageManager.Cars[GarageManager.Index].Power, GarageManager.Cars[GarageManager.Index].Speed, GarageManager.Cars[GarageManager.Index].Drift);


                }
            }
        }
      
    }

    /// <summary>
    /// Called by Invoke two seconds after a swap starts.
    /// </summary>
    void DestroyHim()
    {
        Destroy(this.gameObject);
    }


}
