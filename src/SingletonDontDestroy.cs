/*
 * Same singleton pattern, but the winning object is marked DontDestroyOnLoad, so one instance
 * persists across scene loads. When a later scene holding another copy loads, that copy destroys
 * itself in Awake and the persistent one keeps its state. AwakeEx runs only once, on the first
 * instance.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class SingletonDontDestroy<T> : BaseBehaviour where T : SingletonDontDestroy<T>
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
            // DontDestroyOnLoad acts on root GameObjects, so a singleton placed under a parent is
            // not kept as expected.
            DontDestroyOnLoad(gameObject);
            AwakeEx();
        }
        else
        {
            // Duplicates from later scene loads are removed in Awake, before their Start runs.
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void AwakeEx()
    {

    }
}
