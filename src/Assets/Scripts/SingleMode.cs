/*
 * Gives each MonoBehaviour type T one shared instance through the static Instance property. On
 * first use it finds the instance in the loaded scenes, or creates it on a new GameObject kept
 * across scene loads when none exists. Static fields belong to each closed generic type, so
 * SingleMode<User> and SingleMode<Manager_Panel> cache separately.
 */
using UnityEngine;

public class SingleMode<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;

    void Awake()
    {
        Init();
    }

    private void Init()
    {

    }

    public static T Instance
    {
        get
        {
            // After OnApplicationQuit every caller gets null, so no new GameObject is made during
            // shutdown.
            if (applicationIsQuitting)
            {
                return null;
            }
            lock (_lock)
            {
                // Unity's overloaded equality treats a destroyed object as null, so a destroyed
                // instance is looked up or created again.
                if (null == _instance)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (null == _instance)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(SingleMode)" + typeof(T);
                        DontDestroyOnLoad(singleton);
                    };
                }
                return _instance;
            }
        }
    }

    public void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }
}
