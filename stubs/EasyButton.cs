// Stand-in for the EasyTouch plugin's on-screen button: the scripts only switch it on and off. While
// the host holds it down and it is on, it sends OnStay and its own name (OnStayGas, OnStayBrake, ...)
// to its receiver each frame.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public GameObject receiver;
    public bool pressed;

    void Update()
    {
        if (pressed)
        {
            receiver.SendMessage("OnStay" + name);
        }
    }
}
