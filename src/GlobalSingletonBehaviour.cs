using UnityEngine;

/// <summary>
/// One instance for the whole app: the scene's one, or a new object, kept across scene loads.
/// </summary>
public class GlobalSingletonBehaviour<T> : MonoBehaviour where T : GlobalSingletonBehaviour<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }

    protected virtual void DoAwake()
    {
    }

    protected virtual void DoDestroy()
    {
    }

    void Awake()
    {
        // Set before DoAwake, so code reached from DoAwake finds this instance and creates no other.
        _instance = (T)this;
        DontDestroyOnLoad(gameObject);
        DoAwake();
    }

    void OnDestroy()
    {
        DoDestroy();
    }
}
