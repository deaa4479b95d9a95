using UnityEngine;

/// <summary>
/// Wobbles its widget when triggered (a press does it), unless locked, and keeps it scaled by ExtraScale.
/// </summary>
public class WidgetWobbleReaction : MonoBehaviour
{
    public float Duration = 0.4f;
    public float Amplitude = 0.15f;
    public int Cycles = 3;

    public bool Locked { get; set; }
    public Vector2 ExtraScale { get; set; } = Vector2.one;

    private Vector3 base_scale;
    private bool has_base_scale;
    private float start_time = -1f;

    public void TriggerReaction()
    {
        if (!Locked)
            start_time = Time.time;
    }

    void LateUpdate()
    {
        // The scale is taken on the first frame, after the widget has applied its own.
        if (!has_base_scale)
        {
            base_scale = transform.localScale;
            has_base_scale = true;
        }
        float wobble = 0f;
        float t = (Time.time - start_time) / Duration;
        if (start_time >= 0f && t < 1f)
            wobble = Amplitude * (1f - t) * Mathf.Sin(t * Cycles * 2f * Mathf.PI);
        var scale = base_scale;
        scale.x *= ExtraScale.x * (1f + wobble);
        scale.y *= ExtraScale.y * (1f - wobble);
        transform.localScale = scale;
    }
}
