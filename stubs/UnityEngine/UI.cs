// Stand-in for the Unity engine (UnityEngine.UI): a Text component that keeps its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public virtual string text { get; set; }
    }
}
