/*
 * Fills an engine panel's labels once at start: the child named EnginePrice shows the price, and
 * the child named EngineProperties gets one bonus line per text child.
 */
using UnityEngine;
using UnityEngine.UI;

public class Engine : MonoBehaviour {

    public string Name;
    public int exPower;
    public int exSpeed;
    public int exDrift;
    public int price;
    void Start ()
    {
        foreach (Transform t in transform)
        {
            if (t.gameObject.name == "EnginePrice")
            {
                t.transform.GetChild(0).GetComponent<Text>().text = Helper.ToMoney(price);
            }
            else if (t.gameObject.name == "EngineProperties")
            {
                // Child order is fixed as 0 power, 1 speed, 2 drift; an exPower of 5 shows "+5
                // Power".
                t.transform.GetChild(0).GetComponent<Text>().text = "+"+exPower + " Power";
                t.transform.GetChild(1).GetComponent<Text>().text = "+" + exSpeed + " Speed";
                t.transform.GetChild(2).GetComponent<Text>().text = "+" + exDrift + " Drift";
            }
           
        }
    }
}
