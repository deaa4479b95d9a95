/*
 * Plays UI click sounds and one-off clips. Click lazily finds or creates a persistent named object
 * with an AudioSource and caches that source in a static field. The click clip is loaded from
 * Resources, by default from AppSettings' ui.uriClick. Play sets up a clip on a given object, or
 * on a new child of the main camera, and can schedule that object's destruction after the clip
 * ends.
 */
using UnityEngine;

public static class MgAudioHelper 
{
    const string defAudioObjectName = "_auto_AudioClick";

    private static AudioSource _audioSourceClick = null;
    /// <summary>
    /// The named object is looked up first, so an existing click object is reused, even one from an
    /// earlier scene. Only a newly created object gets the clip and settings assigned here.
    /// </summary>
    private static bool _InitAudioClick(string audioObjectName = defAudioObjectName, string audioClipUri = "")
    {
        if(string.IsNullOrEmpty(audioClipUri)) audioClipUri = AppSettings.instance.ui.uriClick;

        GameObject audioObject = GameObject.Find(audioObjectName);
        if(audioObject == null)
        {
            audioObject = new GameObject(audioObjectName, typeof(AudioSource));
            // The created object persists across scene loads, so the cached source stays usable.
            GameObject.DontDestroyOnLoad(audioObject);

            _audioSourceClick = audioObject.GetComponent<AudioSource>();
            _audioSourceClick.playOnAwake = false;
            _audioSourceClick.rolloffMode = AudioRolloffMode.Custom;
            _audioSourceClick.maxDistance = 1000000.0f; //есть Эффекты, звук которых должен быть слышан на всем игровом поле

            _audioSourceClick.clip = Resources.Load<AudioClip>(audioClipUri);
        }
        else
        {
            _audioSourceClick = audioObject.GetComponent<AudioSource>();
        }

        // Returns false if a found object has no AudioSource component.
        return _audioSourceClick != null;
    }

    public static bool InitAudioClick(GameObject audioObject)
    {
        // A given object supplies the source directly. Without one, the default named object is
        // found or created.
        if(audioObject) _audioSourceClick = audioObject.GetComponent<AudioSource>();
        else _InitAudioClick();

        return _audioSourceClick != null;
    }

    public static void ResetAudioClick()
    {
        _audioSourceClick = null;
    }

    //Воспроизводит единичный звук, в месте где камера.
    public static void Click(float volume = 1.0f, GameObject audioObject = null)
    {
        bool success = true;
        // Unity's bool conversion is also false for a destroyed source, so a click after its
        // object was destroyed sets the source up again.
        if(!_audioSourceClick)
        {
            success = InitAudioClick(audioObject);    
        }

        if(success)
        {
            _audioSourceClick.volume = volume;
            _audioSourceClick.Play();
        }
    }

    //Воспроизводит любой звук для конкретного источника, а если не указывать источник, то в месте где камера.
    //Но если компонента AudioSource в объекте нет, то он будет автоматом добавлен, но не сразу, а при необходимости.
    public static AudioSource Play(AudioClip clip, float volume = 1.0f, bool loop = false, float speed = 1.0f, 
                                    bool autoDestroy = true, GameObject audioObject = null, float maxDistance = 1000000.0f)
    {
        if(clip == null) return null;

        // With no target object, a new object is parented to the main camera at zero local offset,
        // so it plays where the camera is. With no main camera nothing plays and null is returned.
        if(!audioObject) 
        {
            Camera camera = Camera.main;
            if(camera == null) return null;

            audioObject = new GameObject("_auto_audio_" + clip.name);
            audioObject.transform.parent = camera.transform;

            audioObject.transform.localPosition = Vector3.zero;
            audioObject.transform.localScale = Vector3.one;
            audioObject.transform.localRotation = Quaternion.identity;
        }

        AudioSource audioSource = audioObject.GetComponent<AudioSource>();

        // Settings here apply only when the AudioSource is added, so an existing source keeps its
        // own rolloff and maxDistance.
        if(audioSource == null)
        {
            audioObject.AddComponent<AudioSource>();

            audioSource = audioObject.GetComponent<AudioSource>();
            audioSource.playOnAwake = false;
            audioSource.rolloffMode = AudioRolloffMode.Custom;
            audioSource.maxDistance = maxDistance; //есть Эффекты, звук которых должен быть слышан на всем игровом поле
        }
        
        audioSource.clip = clip;
        audioSource.volume = volume;

        // Pitch changes playback length. A 2 second clip at speed 2 lasts 1 second, and with
        // autoDestroy the object is destroyed 1.2 seconds after this call.
        float duration = clip.length / speed;

        audioSource.loop = loop;
        audioSource.pitch = speed;

        if(autoDestroy)
        {
            GameObject.Destroy(audioObject, duration + 0.2f);
        }

        audioSource.Play();

        return audioSource;
    }
}
