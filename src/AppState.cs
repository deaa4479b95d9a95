using UnityEngine;

/// <summary>
/// UI state shared by all scenes: the interface language, the open UI views and the parental gate.
/// </summary>
public class AppState : GlobalSingletonBehaviour<AppState>
{
    private CyreDorUILang _currentLang;

    /// <summary>
    /// Setting it tells every language switcher through CyreDorUIViewEvent.LangUI.
    /// </summary>
    public CyreDorUILang currentLang
    {
        get { return _currentLang; }
        set
        {
            _currentLang = value;
            Messenger.Broadcast<CyreDorUILang>("CyreDorUIViewEvent.LangUI", value);
        }
    }

    /// <summary>
    /// The open UI views, one bit each.
    /// </summary>
    public CyreDorUIViewMode uiViewMode { get; set; }

    public CyreDorUIViewMode UIViewMode
    {
        get { return uiViewMode; }
        set { uiViewMode = value; }
    }

    public bool isShowUIView
    {
        get { return uiViewMode != CyreDorUIViewMode.None; }
    }

    public bool isShowParentalGate
    {
        get { return (uiViewMode & CyreDorUIViewMode.ParentalGateView) != 0; }
    }

    /// <summary>
    /// Widgets behind the parental gate take no touch.
    /// </summary>
    public bool lockWidgets
    {
        get { return isShowParentalGate; }
    }

    public IParentalGateService parentalGateSvc { get; private set; }

    protected override void DoAwake()
    {
        _currentLang = AppSettings.instance.ui.defaultLang;
        parentalGateSvc = new ParentalGate();

        if (AppSettings.instance.usingInputMT)
            gameObject.AddComponent<InputMT>();
    }
}
