/*
 * Spawns the selected car at this object's position and rotation, then runs a start countdown
 * while the GUI camera is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawn : MonoBehaviour
{
    public int StartTime = 6;
    public Text NumberDownText;
    public GameObject GUICamera;
    public GameObject[] Cars;



    void Awake()
    {
        NumberDownText = NumberDownText ?? GameObject.Find("NumberDownText").GetComponent<Text>();
        NumberDownText.text = StartTime.ToString();
        GUICamera = GameObject.Find("GUICamera");
        GUICamera.SetEnabled(false);
        Invoke("IsEqualZero", 1f);
        Instantiate(Cars[UserInterface.SelectedCar], transform.position, transform.rotation);
    }

    /// <summary>
    /// Runs once per second. With StartTime 6 the text steps 6, 5, ..., 0; the call after reaching
    /// 0 destroys the countdown's parent object and re-enables the GUI camera, about seven seconds
    /// after Awake.
    /// </summary>
    void IsEqualZero()
    {
        if (StartTime > 0)
        {
            StartTime--;
            NumberDownText.text = StartTime.ToString();
            Invoke("IsEqualZero", 1f);
        }
        else
        {
            Destroy(NumberDownText.gameObject.Father());
            InvokeTime();
        }
    }

    void InvokeTime()
    {
        GUICamera.SetEnabled(true);
    }
}
