/*
 * Generic per-scene singleton base: the first Awake claims the static instance and runs AwakeEx,
 * and any later copy destroys its whole GameObject at once. Instance is null until some Awake has
 * run. After the holder is destroyed with its scene, Unity's null comparison treats the stale
 * reference as null, so the next Awake takes over.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Singleton<T> : BaseBehaviour where T : Singleton<T>
{
    public static T Instance
    {
        get { return instance; }
    }

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    protected static T instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this as T;

            AwakeEx();
        }
        else
        {
            // DestroyImmediate removes the duplicate's entire GameObject, including any other
            // components on it.
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Setup hook for subclasses, run only for the instance that wins; setup belongs here rather
    /// than in a subclass Awake.
    /// </summary>
    protected virtual void AwakeEx()
    {

    }
}
