using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the owned cars that the garage elevator cycles through and the index of the one on show.
/// </summary>
public class GarageManager : MonoBehaviour
{
    public GameObject Elevator;
    public static GameObject ElevatorObject;
    public static List<Car> Cars = new List<Car>();
    private static int index;

    /// <summary>
    /// Wraps at both ends: with 3 cars, setting 3 gives 0 and setting -1 gives 2.
    /// </summary>
    public static int Index
    {
        get { return index; }
        set
        {
            if (value > Cars.Count - 1)
            {
                index = 0;
            }
            else if (value < 0)
            {
                index = Cars.Count - 1;
            }
            else
            {
                index = value;
            }
        }
    }

    void Awake()
    {
        ElevatorObject = Elevator;
    }

    /// <summary>
    /// Runs after every Awake, so HavedObjectMono has set isPay and CameraManager the selected car
    /// reference that SetSlider reads.
    /// </summary>
    void Start()
    {
        Cars = new List<Car>();
        foreach (HavedObject haved in GameObject.Find("HaveObject").GetComponent<HavedObjectMono>().AwaibleHaved)
        {
            if (haved.isPay)
            {
                Cars.Add(haved.CarObj);
            }
        }
        Index = Mathf.Max(0, Cars.FindIndex(t => t.ID == UserInterface.SelectedCar));
        ButtonManagement buttons = GameObject.Find("ButtonManager").GetComponent<ButtonManagement>();
        buttons.SetText(Cars[Index].Name);
        buttons.SetSlider(Cars[Index].Power, Cars[Index].Speed, Cars[Index].Drift);
    }
}
