/*
 * Looks up components of one type among the scene's objects: Components returns whatever
 * Object.FindObjectsOfType yields, and FirstComponent takes the first of those or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Beldero.Utils
{
    /// <summary>
    /// Components of the objects in the scene.
    /// </summary>
    public static class SceneObjects
    {
        public static T FirstComponent<T>(bool include_inactive, bool warn_if_missing) where T : Component
        {
            // The loop returns on its first element, so an empty result falls through to the
            // optional warning and then null.
            foreach (var component in Components<T>(include_inactive))
                return component;
            if (warn_if_missing)
                Debug.LogWarning("SceneObjects: no " + typeof(T).Name + " in the scene");
            return null;
        }

        public static IEnumerable<T> Components<T>(bool include_inactive) where T : Component
        {
            return Object.FindObjectsOfType<T>(include_inactive);
        }
    }
}
