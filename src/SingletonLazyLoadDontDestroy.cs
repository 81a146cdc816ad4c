/*
 * Gives each subclass T one shared component instance that survives scene loads. Reading Instance
 * creates a new GameObject with T attached when none is registered. Unity then runs Awake on it,
 * which registers it, unparents it, marks it DontDestroyOnLoad, renames it and calls the AwakeEx
 * hook. Any later copy reaching Awake destroys its own GameObject. Once the application quits, a
 * static flag makes Instance return null and HasInstance false.
 */
using Vexe.Runtime.Types;
using UnityEngine;

public class SingletonLazyLoadDontDestroy<T> : BaseBehaviour where T : SingletonLazyLoadDontDestroy<T>
{
    private static object _lock = new object();

    protected static T instance;
    /// <summary>
    /// Set by OnApplicationQuit and never cleared, so it stays true for the rest of the run.
    /// </summary>
    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                Debug.LogWarning("[Singleton] Instance '" + typeof(T) + "' already destroyed on application quit." +
                                 " Won't create again - returning null.");
                return null;
            }

            lock (_lock)
            {
                if (instance == null)
                {
                    var singletonObject = new GameObject();
                    instance = singletonObject.AddComponent<T>();
                }

                return instance;
            }
        }
    }

    public static bool HasInstance
    {
        get
        {
            return (!applicationIsQuitting && instance != null);
        }
    }

    void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this as T;
            gameObject.transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
            gameObject.name = typeof(T) + "_Singleton";

            AwakeEx();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void AwakeEx()
    {
        Debug.LogFormat("<color=#028F95>[{0}] AwakeEx</color>", GetType());
    }

    public void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }
}
