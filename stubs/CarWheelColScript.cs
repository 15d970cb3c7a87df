// Stand-in for the vehicle kit's wheel settings script: what the wheel scripts and VehicleParent read and write.
using UnityEngine;

public class CarWheelColScript : MonoBehaviour
{
    public CapsuleCollider wideCol;
    public CapsuleCollider vertCol;
    public float width = 0.2f;
    public float rimWidth = 0.1f;
    public float poppedRadius = 0.25f;
    public float camber;
    public float grip = 1;
    public float sideGrip = 1;
    public float wideFric = 1;
    public bool driven;
    public bool steer;
    public bool ebrake;
    public bool invert;
    public float initialRadius;
    public float initialGrip;
    public float initialSideGrip;

    // Recorded on waking, so a popped tire can be fixed back to them; the capsules get their bare-rim sizes.
    void Awake()
    {
        initialRadius = GetComponent<WheelCollider>().radius;
        initialGrip = grip;
        initialSideGrip = sideGrip;
        WheelEnhance wide = wideCol.GetComponent<WheelEnhance>(), vert = vertCol.GetComponent<WheelEnhance>();
        wide.poppedRadius = vert.poppedRadius = rimWidth;
        wide.poppedHeight = poppedRadius * 2;
        vert.poppedHeight = poppedRadius;
    }
}
