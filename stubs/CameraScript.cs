// Stand-in for the vehicle demo's chase camera: follows its target from behind and above.
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Transform target;
    private float distance = 8;
    private float height = 3;
    private float smoothing = 5;

    // Places the camera behind the new target at once; Update then eases after it.
    public void Create()
    {
        transform.position = Behind();
        transform.LookAt(target);
    }

    void Update()
    {
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, Behind(), Mathf.Clamp01(smoothing * Time.deltaTime));
            transform.LookAt(target);
        }
    }

    Vector3 Behind()
    {
        return target.position - target.forward * distance + Vector3.up * height;
    }
}
