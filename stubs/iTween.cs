// Stand-in for the iTween plugin: the two per-frame turning calls the garage scripts make.
using UnityEngine;

public class iTween
{
    public static void RotateUpdate(GameObject target, Vector3 euler, float time)
    {
        Turn(target, Quaternion.Euler(euler), time);
    }

    public static void LookUpdate(GameObject target, Vector3 point, float time)
    {
        Turn(target, Quaternion.LookRotation(point - target.transform.position), time);
    }

    // Each call covers deltaTime / time of the remaining turn (all of it when time is not above 0).
    static void Turn(GameObject target, Quaternion goal, float time)
    {
        float part = time > 0 ? Mathf.Clamp01(Time.deltaTime / time) : 1;
        target.transform.rotation = Quaternion.Slerp(target.transform.rotation, goal, part);
    }
}
