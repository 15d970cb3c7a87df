// Stand-in for the EasyTouch plugin's on-screen button: the scripts only switch it on and off; while
// it is held the host sends its message (OnStayGas, OnStayBrake, ...) to MobileController.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
}
