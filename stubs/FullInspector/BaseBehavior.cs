// Stand-in for the FullInspector inspector library and its FullSerializer: the base classes src derives from and the types its interfaces name.
using UnityEngine;

namespace FullInspector
{
    public class FullSerializerSerializer
    {
    }

    public class BaseBehavior<TSerializer> : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    public class BaseBehavior : BaseBehavior<FullSerializerSerializer>
    {
    }

    public class BaseScriptableObject<TSerializer> : ScriptableObject
    {
    }

    public class fiGraphMetadata
    {
    }

    public class InspectedProperty
    {
    }

    public class InspectedMethod
    {
    }

    public class tkControlEditor
    {
    }
}

namespace FullInspector.Internal
{
    public class fiUnityObjectReference
    {
    }
}

namespace FullSerializer
{
    public struct fsAotVersionInfo
    {
    }
}
