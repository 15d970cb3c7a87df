/*
 * Gives a wheel's CapsuleCollider its own PhysicMaterial, with friction taken from the parent's
 * CarWheelColScript grip and wideFric. Each physics step it copies the parent WheelCollider's
 * steer angle and the camber onto this transform. It then sets the primary friction from the
 * ebrake button and brake axis. Create needs a Player-tagged object with a VehicleParent, a parent
 * holding CarWheelColScript and WheelCollider, and a CapsuleCollider here.
 */
using UnityEngine;
using System;

public class WheelEnhance : MonoBehaviour {
    private CarWheelColScript wheelColScript;
    private WheelCollider wheelCol;
    [NonSerialized]
    public VehicleParent carScript;
    [NonSerialized]
    public PhysicMaterial mat;
    [NonSerialized]
    public float poppedRadius;
    [NonSerialized]
    public float poppedHeight;

    public void Create() {
        carScript = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>();
        mat = new PhysicMaterial();
        wheelColScript = transform.parent.GetComponent<CarWheelColScript>();
        wheelCol = transform.parent.GetComponent<WheelCollider>();
        // The second friction values act along local right. With grip 1 and wideFric 2 they are 1.
        mat.frictionDirection2 = Vector3.right;
        mat.dynamicFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
        mat.staticFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
        mat.bounciness = 0.5f;
        mat.bounceCombine = PhysicMaterialCombine.Average;
        GetComponent<CapsuleCollider>().material = mat;
        mat.dynamicFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
        mat.staticFriction2 = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
    }

    void Start() {
        Create();
    }

    void FixedUpdate() {
        // The x rotation is kept, y follows the steer angle and z is set to the camber.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, wheelCol.steerAngle, transform.localEulerAngles.z);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, wheelColScript.camber);
        // If this wheel has ebrake and the button is held, primary friction is half of
        // grip·wideFric, averaged with the other surface.
        if (wheelColScript.ebrake && Input.GetButton(ControlScript.ebrakeButtonStatic)) {
            mat.dynamicFriction = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
            mat.staticFriction = wheelColScript.grip * wheelColScript.wideFric * 0.5f;
            mat.frictionCombine = PhysicMaterialCombine.Average;
        }
        else {
            if (!carScript.autoShift && Input.GetAxis(ControlScript.brakeAxisStatic) > 0) {
                // With manual shifting, friction scales with the brake axis: grip 1, wideFric 2
                // and axis 0.5 give 0.3.
                mat.dynamicFriction = wheelColScript.grip * wheelColScript.wideFric * 0.3f * Input.GetAxis(ControlScript.brakeAxisStatic);
                mat.staticFriction = wheelColScript.grip * wheelColScript.wideFric * 0.3f * Input.GetAxis(ControlScript.brakeAxisStatic);
                mat.frictionCombine = PhysicMaterialCombine.Average;
            }
            else {
                // Otherwise the primary friction is 0 and combined by Minimum, so the contact's
                // primary friction is always 0.
                mat.dynamicFriction = 0;
                mat.staticFriction = 0;
                mat.frictionCombine = PhysicMaterialCombine.Minimum;
            }
        }
    }
}
