using UnityEngine;

public static class ScenarioUtils
{
    public static void PlaySound(AudioClip clip, float volume = 1f)
    {
        MgAudioHelper.Play(clip, volume);
    }

    /// <summary>
    /// Plays the target's animation state with its sound; a negative speed plays it backwards from its end.
    /// </summary>
    public static void PlayWithSound(GameObject target, string name, float speed = 1f)
    {
        var animator = target.GetComponent<Animator>();
        animator.speed = speed;
        animator.Play(name, 0, speed < 0f ? 1f : 0f);
        var sound = target.GetComponent<AudioSource>();
        if (sound != null)
            sound.Play();
    }
}
