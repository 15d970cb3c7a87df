using UnityEngine;

/// <summary>
/// Gives a scene manager a static Instance, set to the last one woken.
/// </summary>
public class ManagerBase<T> : MonoBehaviour where T : ManagerBase<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
