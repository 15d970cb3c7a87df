// Stand-in for the Unity engine: plain physics (rigidbodies, bounds colliders, raycasts, wheel ground rays, triggers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum PhysicMaterialCombine { Average, Minimum, Multiply, Maximum }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f, dynamicFriction2, staticFriction2, bounciness;
        public Vector3 frictionDirection2;
        public PhysicMaterialCombine frictionCombine, bounceCombine;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true;
        // Velocity changes waiting for the next step: per second (times dt) and at once.
        [NonSerialized] Vector3 accel, delta;

        public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

        static void Add(Vector3 v, ForceMode mode, float mass, ref Vector3 perSecond, ref Vector3 atOnce)
        {
            if (mode == ForceMode.Force) perSecond += v / mass;
            else if (mode == ForceMode.Acceleration) perSecond += v;
            else if (mode == ForceMode.Impulse) atOnce += v / mass;
            else atOnce += v;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(force, mode, mass, ref accel, ref delta); }

        // Only the linear part: without collisions a turning push would tumble bodies for good.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }

        public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass); }

        /// <summary>
        /// The transform is set at once here, while Unity moves the body there during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                // Gravity is never added here even with useGravity set, while Unity accelerates
                // such bodies by Physics.gravity every step.
                velocity = (velocity + delta + accel * dt) * Mathf.Max(0f, 1f - drag * dt);
                angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
                Vector3 com = worldCenterOfMass;
                float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                if (angle > 0f)
                {
                    Quaternion turn = Quaternion.AngleAxis(angle, angularVelocity);
                    transform.rotation = turn * transform.rotation;
                    transform.position = com + turn * (transform.position - com);
                }
                transform.position += velocity * dt;
            }
            accel = delta = Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public PhysicMaterial material;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // World AABB of a local box (center, half size) under this transform's scale and rotation.
        protected Bounds Box(Vector3 center, Vector3 half)
        {
            Vector3 s = transform.lossyScale;
            Quaternion r = transform.rotation;
            Vector3 e = Abs(r * new Vector3(half.x * s.x, 0, 0)) + Abs(r * new Vector3(0, half.y * s.y, 0)) + Abs(r * new Vector3(0, 0, half.z * s.z));
            return new Bounds(transform.TransformPoint(center), e * 2f);
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

        protected float MaxScale { get { Vector3 s = Abs(transform.lossyScale); return Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }

        // A ray starting inside the bounds hits at distance 0.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // Every shape is tested as its world axis-aligned bounds, so a sphere or rotated box
            // can be hit where Unity's exact shape test would miss.
            Bounds b = bounds;
            if (!b.IntersectRay(ray, out float distance) || distance > maxDistance) return false;
            Vector3 point = ray.GetPoint(distance), normal = Vector3.zero;
            int axis = 0;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float ratio = b.extents[i] > 0f ? Mathf.Abs(point[i] - b.center[i]) / b.extents[i] : float.PositiveInfinity;
                if (ratio > best)
                {
                    best = ratio;
                    axis = i;
                }
            }
            normal[axis] = point[axis] - b.center[axis] != 0f ? Mathf.Sign(point[axis] - b.center[axis]) : -Mathf.Sign(ray.direction[axis]);
            hitInfo = new RaycastHit { point = point, normal = normal, distance = distance, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        public override Bounds bounds { get { return Box(center, size * 0.5f); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * MaxScale * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 half = Vector3.one * radius;
                half[direction] = Mathf.Max(radius, height * 0.5f);
                return Box(center, half);
            }
        }
    }

    public struct WheelHit
    {
        public Vector3 point, normal, forwardDir, sidewaysDir;
        public float force, forwardSlip, sidewaysSlip;
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        /// <summary>
        /// motorTorque and brakeTorque are only stored; nothing in this stub turns them into force,
        /// while Unity's wheel drives and brakes its body.
        /// </summary>
        public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle, mass = 20f;
        [NonSerialized] float turns;

        public float rpm { get { return turns; } }

        public bool isGrounded { get { return GetGroundHit(out WheelHit hit); } }

        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f); } }

        Vector3 forwardDir { get { return Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward; } }

        internal void UpdateRpm()
        {
            Rigidbody body = attachedRigidbody;
            float speed = body != null ? Vector3.Dot(body.GetPointVelocity(transform.TransformPoint(center)), forwardDir) : 0f;
            turns = radius > 0f ? speed / (2f * Mathf.PI * radius) * 60f : 0f;
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            Rigidbody body = attachedRigidbody;
            Vector3 origin = transform.TransformPoint(center);
            var ray = new Ray(origin, -transform.up);
            RaycastHit ground;
            IEnumerable<Collider> others = Runtime.AllComponents<Collider>()
                .Where(c => c.enabled && !c.isTrigger && !(c is WheelCollider) && (body != null ? c.attachedRigidbody != body : c.gameObject != gameObject));
            if (!Physics.Nearest(ray, suspensionDistance + radius, others, out ground)) return false;
            Vector3 side = Quaternion.AngleAxis(steerAngle, transform.up) * transform.right;
            hit.point = ground.point;
            hit.normal = ground.normal;
            hit.collider = ground.collider;
            hit.forwardDir = forwardDir;
            hit.sidewaysDir = side;
            if (body != null)
            {
                hit.sidewaysSlip = Vector3.Dot(body.GetPointVelocity(origin), side);
                // The force is the body's weight split evenly over its wheels, not a suspension
                // force as in Unity, and forwardSlip is always left at 0.
                hit.force = body.mass * -Physics.gravity.y / body.GetComponentsInChildren<WheelCollider>().Length;
            }
            return true;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            // A collider that contains the ray's origin is hit at distance 0 here, while Unity's
            // Physics.Raycast ignores colliders the ray starts inside.
            return Nearest(ray, maxDistance, Runtime.AllComponents<Collider>().Where(c => c.enabled), out hitInfo);
        }

        internal static bool Nearest(Ray ray, float maxDistance, IEnumerable<Collider> colliders, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in colliders)
            {
                if (c.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        // One fixed step: bodies move, wheels spin, triggers tell what overlaps them.
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Runtime.AllComponents<Rigidbody>().ToList()) body.Step(dt);
            List<Collider> colliders = Runtime.AllComponents<Collider>().Where(c => c.enabled).ToList();
            foreach (WheelCollider wheel in colliders.OfType<WheelCollider>()) wheel.UpdateRpm();
            List<Rigidbody> bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            List<Bounds> boxes = colliders.Select(c => c.bounds).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Unity reports a pair only with a rigidbody involved and not within one body.
                    if (!(colliders[i].isTrigger || colliders[j].isTrigger) || bodies[i] == bodies[j] || !boxes[i].Intersects(boxes[j])) continue;
                    Stay(colliders[i], bodies[i], colliders[j]);
                    Stay(colliders[j], bodies[j], colliders[i]);
                }
            }
        }

        static void Stay(Collider self, Rigidbody body, Collider other)
        {
            if (self.destroyed) return;
            Runtime.Send(self.gameObject, "OnTriggerStay", other);
            if (body != null && body.gameObject != self.gameObject) Runtime.Send(body.gameObject, "OnTriggerStay", other);
        }
    }
}
