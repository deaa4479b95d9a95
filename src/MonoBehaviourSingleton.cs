/*
 * Finds and caches the scene's instance of T; when T's attribute sets OnlyActive, an inactive
 * cached instance triggers a new search of active objects only.
 */
using System;
using UnityEngine;

/// <summary>
/// The scene's instance, never created here; null when the scene has none.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
    private static T _instance;

    private static readonly MonoBehaviourSingletonAttribute attr =
        (MonoBehaviourSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(MonoBehaviourSingletonAttribute));

    public static T Instance
    {
        get
        {
            bool onlyActive = attr != null && attr.OnlyActive;

            // Without OnlyActive the search includes inactive objects; with it, null results when
            // no active instance exists.
            if (_instance == null || (onlyActive && !_instance.gameObject.activeInHierarchy))
                _instance = FindObjectOfType<T>(!onlyActive);
            return _instance;
        }
    }
}
