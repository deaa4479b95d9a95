// Stand-in for the Unity engine (UnityEngine): audio clips and sources, and an Animator, that keep their settings and play nothing.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }
}
