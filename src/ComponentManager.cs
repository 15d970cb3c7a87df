/*
 * Returns the two Car fields as a list. BeginCall appends them on every call, so calling it twice
 * gives four entries. ToString logs each car.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComponentManager : MonoBehaviour
{

    public Car MiniCooper;
    public Car Reno09;

    public List<Car> CarList = new List<Car>();
    public List<Car> BeginCall()
    {
        CarList.Add(MiniCooper);
        CarList.Add(Reno09);
        return CarList;
    }

    public override string ToString()
    {
        foreach (Car item in CarList)
        {
            Debug.Log(item);
        }
        return "ComponetManagerWrite";
    }
   
}
