using UnityEngine;

/// <summary>
/// Closes the view it sits in and tells CyreDorUIViewEvent.CloseUIView with the view's mode.
/// </summary>
public class CloseUIView : ButtonWidget
{
    public GameObject uiView;
    public CyreDorUIViewMode uiViewMode;

    protected override void DoTouch()
    {
        Messenger.Broadcast<CyreDorUIViewMode>("CyreDorUIViewEvent.CloseUIView", uiViewMode);
        Destroy(uiView);
    }
}
