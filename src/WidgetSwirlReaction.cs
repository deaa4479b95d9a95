using UnityEngine;

/// <summary>
/// Turns its widget round when triggered (a press does it).
/// </summary>
public class WidgetSwirlReaction : MonoBehaviour
{
    public float Duration = 1f;
    public float Turns = 1f;

    private bool reacting;
    private float start_time;

    public bool IsReacting
    {
        get { return reacting && Time.time - start_time < Duration; }
    }

    /// <summary>
    /// True through the frame in which the turn completes.
    /// </summary>
    public bool ReactionEnded
    {
        get { return reacting && Time.time - start_time >= Duration; }
    }

    public void TriggerReaction()
    {
        reacting = true;
        start_time = Time.time;
    }

    void LateUpdate()
    {
        if (!reacting)
            return;
        float t = Mathf.Clamp01((Time.time - start_time) / Duration);
        transform.localRotation = Quaternion.Euler(0f, 0f, -360f * Turns * t);
        if (ReactionEnded)
            reacting = false;
    }
}
