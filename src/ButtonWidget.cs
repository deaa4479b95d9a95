using UnityEngine;

/// <summary>
/// Base of the buttons: a touch arrives as the OnMouseDownMT message and runs DoTouch unless
/// DoBreakTouch says no.
/// </summary>
public class ButtonWidget : MonoBehaviour
{
    public WidgetSettings widgetSettings = new WidgetSettings();

    /// <summary>
    /// Touches whose DoTouch is running.
    /// </summary>
    public static int countTouchInProcess { get; private set; }

    public void Touch()
    {
        if (DoBreakTouch())
            return;

        countTouchInProcess++;
        DoTouch();
        countTouchInProcess--;
    }

    protected virtual void DoAwake()
    {
    }

    protected virtual void DoStart()
    {
    }

    protected virtual bool DoBreakTouch()
    {
        return false;
    }

    protected virtual void DoTouch()
    {
    }

    protected virtual void DoDestroy()
    {
    }

    void Awake()
    {
        DoAwake();
    }

    void Start()
    {
        DoStart();
    }

    void OnDestroy()
    {
        DoDestroy();
    }

    void OnMouseDownMT()
    {
        Touch();
    }
}
