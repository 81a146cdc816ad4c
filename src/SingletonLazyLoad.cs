/*
 * Uses the same lazy singleton pattern as the persistent variant but without DontDestroyOnLoad, so
 * the instance lives only as long as its scene. Instance builds a GameObject with T when none is
 * registered. Awake then registers it, unparents it, renames it and calls AwakeEx, and a second
 * copy destroys itself in Awake.
 */
using Vexe.Runtime.Types;
using UnityEngine;

public class SingletonLazyLoad<T> : BaseBehaviour where T : SingletonLazyLoad<T>
{
    private static object _lock = new object();

    protected static T instance;
    /// <summary>
    /// Set when the application quits, after which Instance returns null for good; an instance
    /// destroyed with its scene is made again by the next read of Instance.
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
