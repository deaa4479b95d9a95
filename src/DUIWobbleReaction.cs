/*
 * Base behaviour for touchable widgets that squash and stretch when touched or hovered, play a
 * click sound and notify subclasses. A touch arrives through OnMouseDownMT or EmulateTouch, starts
 * the wobble and calls DoTouch at once. LateUpdate then animates the scale around the base scale
 * captured in Start, and calls DoAfterTouch when the wobble ends. Subclasses hook in through
 * DoStart, DoTouch, DoAfterTouch and DoLateUpdate.
 */
using UnityEngine;

public class DUIWobbleReaction : FullInspector.BaseBehavior
{

    [FullInspector.InspectorCategory("WobbleReaction")]
    public float duration = 0.5f;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public int Cycles = 5;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public float PowerDecay = 1.0f;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public float Amplitude = .125f;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public float RefractoryTime = 0.5f;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public bool canReact = true;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public bool haveSoundEffect = true;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public bool haveBounceEffect = true;

    [FullInspector.InspectorCategory("WobbleReaction")]
    public bool reactToClickOnly = false;

    private bool is_reacting = false;
    private float start_time;
    /// <summary>
    /// This rest scale is captured in Start, and LateUpdate writes it back on every idle frame, so
    /// any other scale change to this transform is overwritten.
    /// </summary>
    public Vector3 scale;
    private Transform rt;

    public virtual void DoTouch()
    {
    }
    public virtual void DoAfterTouch()
    {
    }

    public void EmulateTouch()
    {
        OnMouseDownMT();
    }

    protected virtual void DoStart()
    {

    }
    void Start()
    {
        rt = GetComponent<Transform>();
        scale = rt.localScale;

        DoStart();
    }

    void startWobbleReaction()
    {
        // With the default values, 0.5 times 0.5, a start within 0.25 s of the last one is
        // ignored. A restart first ends the running wobble, which fires DoAfterTouch for it.
        if (Time.time - start_time > RefractoryTime * duration)
        {
            if (is_reacting)
            {
                stopWobbleReaction();
            }

            is_reacting = true;
            start_time = Time.time;
        }
    }

    void stopWobbleReaction()
    {
        is_reacting = false;
        // DoAfterTouch is called only from here, so a widget without a bounce effect never gets
        // it.
        DoAfterTouch();
    }

    void OnMouseEnterMT()
    {
        // Hover starts a wobble only when the widget is allowed to react and is not click-only;
        // hover never calls DoTouch.
        if (reactToClickOnly || !canReact || !haveBounceEffect) { return; }

        startWobbleReaction();
    }
    void OnMouseDownMT()
    {
        if (!canReact)
        {
            return;
        }
        if (haveBounceEffect)
        {
            startWobbleReaction();
        }
        if (haveSoundEffect)
        {
            MgAudioHelper.Click(1f, null);
        }

        DoTouch();
    }

    protected virtual void DoLateUpdate()
    {
    }

    void LateUpdate()
    {
        if (is_reacting)
        {
            // Progress through the wobble, from 0 to 1 over duration.
            float value = (Time.time - start_time) / duration;

            if (value < 1.0f)
            {
                // The phase starts at pi/2, so sin is 1 at the start, and it sweeps Cycles+0.5
                // half turns while the amplitude fades as 1 minus value^PowerDecay. Example: at
                // value 0, offset = 0.125, so x is scaled by 1.125 and y by 0.875.
                float angle = (0.5f + value * (Cycles + 0.5f)) *(Mathf.PI);
                float powerd = Mathf.Pow(value, PowerDecay);
                float offset = Amplitude * (1.0f - powerd) * Mathf.Sin(angle);
                Vector3 new_scale = scale;
                new_scale.x *= 1.0f + offset;
                new_scale.y *= 1.0f - offset;

                rt.localScale = new_scale;
            }
            else
            {
                stopWobbleReaction();
            }
        }
        else
        {
            rt.localScale = scale;
        }

        DoLateUpdate();
    }
}
