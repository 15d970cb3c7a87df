using UnityEngine;

public class Wheeller : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        // Sets the z angle absolutely each frame, so Horizontal 1 at 0.02 s per frame gives 90 +
        // 10 = 100 degrees.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 90 + MobileController.Horizontal * 500f * Time.deltaTime);
    }
}
