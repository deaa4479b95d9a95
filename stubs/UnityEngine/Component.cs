// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour, Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go?.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                    return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy && this is MonoBehaviour mb)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time)
        {
            Host.Later(() =>
            {
                if (this)
                    Host.Call(this, methodName);
            }, time);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 position
        {
            // Parent rotation is ignored here: world position is the parent's position plus its
            // lossy scale times the local position, e.g. a parent at (1,0,0) scaled 2 with local
            // (3,0,0) gives (7,0,0), whereas Unity also rotates the offset.
            get { return parentTransform == null ? localPos : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPos); }
            set { localPos = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            bool was = go.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
            Host.ActiveChanged(go, was);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Same as localPosition here; in Unity it is measured from the anchor reference point, so
        /// the two differ when the anchors are apart from the parent's pivot.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }
}
