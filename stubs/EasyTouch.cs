// Stand-in for the EasyTouch plugin's touch manager: the scripts only switch it on and off.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
}
