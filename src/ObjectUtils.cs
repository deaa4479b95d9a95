using System;
using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// Calls the action on root, then on each of its descendants, parents before children; inactive
    /// branches are skipped unless include_inactive is set.
    /// </summary>
    public static void WalkHierarchy(Transform root, Action<Transform> action, bool include_inactive)
    {
        if (!include_inactive && !root.gameObject.activeSelf)
            return;
        action(root);
        for (int i = 0; i < root.childCount; i++)
            WalkHierarchy(root.GetChild(i), action, include_inactive);
    }

    /// <summary>
    /// Hides the object at once and destroys it at the end of the frame.
    /// </summary>
    public static void Dispose(Component component)
    {
        component.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(component.gameObject);
    }
}
