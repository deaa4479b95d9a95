using UnityEngine;

/// <summary>
/// The drawing screen's marker and the timing of its contours; one per scene.
/// </summary>
public class ContourAnalyzisSettings : MonoBehaviour
{
    public static ContourAnalyzisSettings Instance { get; private set; }

    public Color MarkerColor = Color.white;
    public bool MarkerIsEraser;

    // Seconds a won contour waits before it is accepted, then fades out.
    public float DelayBeforeAccept = 0.5f;
    public float ZoneFadeDuration = 0.5f;
    // The fade used when an arrow moves to another sequence.
    public float ZoneFadeDurationArrow = 0.25f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
