// Stand-in for the Unity engine (UnityEngine): GameObject with its components, active flags, tags, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keep;
        internal bool isActive = true;
        Transform tr;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool inScene, Type transformType = null)
        {
            objectName = name;
            tr = (Transform)Attach(transformType ?? typeof(Transform));
            if (inScene)
                Host.AddToScene(this);
        }

        public Transform transform { get { return tr; } }

        public bool activeSelf { get { return isActive; } }

        public bool activeInHierarchy
        {
            get { return isActive && inScene && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == isActive)
                return;
            bool was = activeInHierarchy;
            if (was)
                Host.Deactivate(this);
            isActive = value;
            if (activeInHierarchy)
                Host.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = Attach(type);
            if (activeInHierarchy)
                Host.Wake(c);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Json.FillSerializable(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (var c in go.components)
                if (c is T t)
                    list.Add(t);
            foreach (var child in go.tr.children)
                Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>
        /// The options argument is ignored, so with RequireReceiver nothing is reported when no
        /// component has the method, unlike Unity, which logs an error in that case.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                Host.Call(c, methodName, value);
        }

        /// <summary>
        /// Only an exact whole name matches here; a name containing slashes is not walked down the
        /// hierarchy as a path, as Unity does.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Host.scene)
                if (go.objectName == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag, defined or not, gives a possibly empty array in this stub, unlike Unity,
            // which throws for a tag that is not defined.
            return Host.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
