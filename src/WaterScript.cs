/*
 * Applies water forces to each rigidbody staying in this trigger: drag against its velocity, a
 * push along flow, and upward lift for vehicles.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour {
    public Vector3 flow;
    public bool ignoreWheelColliders;

    private float forceFactor = 1;

    private void OnTriggerStay(Collider trig) {
        // Setting ignoreWheelColliders triples every force. It also skips WheelColliders and
        // colliders that carry WheelEnhance.
        forceFactor = ignoreWheelColliders ? 3 : 1;
        if (trig.attachedRigidbody) {
            if (!ignoreWheelColliders || ignoreWheelColliders && trig.GetType() != typeof(WheelCollider) && !trig.GetComponent<WheelEnhance>()) {
                // The drag factor is 0.1·(1−dot): 0 when moving with the flow and 0.2 of velocity
                // when moving against it.
                trig.attachedRigidbody.AddForceAtPosition(-trig.attachedRigidbody.GetPointVelocity(trig.bounds.center) * (0.1f - 0.1f * Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized)) * forceFactor, trig.bounds.center, ForceMode.Acceleration);
                // The 100×flow push applies while the body is slower than the flow or heads more
                // than about 26° off it (dot below 0.9).
                if (trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).sqrMagnitude < flow.sqrMagnitude || Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized) < 0.9) {
                    trig.attachedRigidbody.AddForceAtPosition(flow * 100 * forceFactor, trig.bounds.center);
                }
                if (trig.attachedRigidbody.GetComponent<VehicleParent>() && flow.y >= 0) {
                    // Lift is 0.2·g·clamp(2−density, 0, 2). Density 1 gives 0.2 g upward and
                    // density 2 or more gives none. It is applied only when flow.y is 0 or more.
                    trig.attachedRigidbody.AddForceAtPosition(-Physics.gravity * 0.2f * Mathf.Clamp(2f - trig.attachedRigidbody.GetComponent<VehicleParent>().density, 0, 2) * forceFactor, trig.bounds.center, ForceMode.Acceleration);
                }
            }
        }
    }
}
