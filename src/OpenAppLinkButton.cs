/*
 * A button that opens another app identified by appKey. On start and on each touch it asks
 * AppsIdentifiersContoller whether that app is installed. It then shows either the local-link or
 * the store-link object and sends "show" or "touch" events through CPUnityAnalyticsWrapper. A
 * touch opens the app, behind a parental gate view when widgetSettings.parentalGate is set. It can
 * also follow install-state messages for its key.
 */
using UnityEngine;
using FullInspector;
using MTK.Services.CrossPromotion;  
using MTK.Services.DynamicLinks;

public class OpenAppLinkButton : ButtonWidget
{

    [InspectorMargin(16), InspectorCategory("Action")]
    public string appKey;
    [InspectorCategory("Action"), InspectorTooltip("Используется для формирования имени события, отправляемого с данными " +
        "по кнопке в Unity Analytics. Значение по умолчанию - general.")]
    public string uaEventType;

    [InspectorCategory("Action"), InspectorTooltip("Используется для формирования статистики программ продвижения. Значение по умолчанию - other.")]
    public CyreDorReferalsSource referalsSource = CyreDorReferalsSource.OTHER;
    [InspectorCategory("Action"), InspectorTooltip("Этот GameObject включится, если приложение установлено на устройстве")]
    public GameObject localAppLink;
    [InspectorCategory("Action"), InspectorTooltip("Этот GameObject включится, если приложение не установлено на устройстве")]
    public GameObject storeAppLink;

    [InspectorCategory("Action")]
    public bool addListenerRefreshAppLink = true;

    [InspectorCategory("Action"), InspectorTooltip("Если false то позволяет блокировать обработку Touch через AppState.instance.lockWidgets"), InspectorMargin(16)]
    public bool ignoreLockWidget;

    private AppsIdentifiersContoller _appsIdentifiersController = null;
    private bool _appIsInstalled = false;

    /// <summary>
    /// Besides toggling the two link objects, this leaves parentalGate at the value captured in
    /// DoAwake on non-TV devices and false on TV.
    /// </summary>
    protected bool appIsInstalled
    {
        set
        {
            _appIsInstalled = value;

            if (localAppLink != null)
                localAppLink.SetActive(_appIsInstalled);

            if (storeAppLink != null)
                storeAppLink.SetActive(!_appIsInstalled);

            widgetSettings.parentalGate = !_appIsInstalled;
            if (!SysUtilsProxy.isTV) 
            {
                widgetSettings.parentalGate = _parentalGateState;
            }
            else
            {
                widgetSettings.parentalGate = false;
            }
        }
    }

    /// <summary>
    /// Defaults to true until DoAwake copies the inspector's parentalGate value.
    /// </summary>
    private bool _parentalGateState = true;

    private string _uaEventType
    {
        get
        {
            return !string.IsNullOrEmpty(uaEventType) ? uaEventType : "general";
        }
    }

    private void OnRefreshAppLink(string a_appKey, bool isInstalled)
    {
        // Messages for other app keys are ignored.
        if(appKey == a_appKey)
        {
            appIsInstalled = isInstalled;
        }
    }

    protected override void DoAwake()
    {
        _appsIdentifiersController = AppsIdentifiersContoller.instance;

        // The listener is added only when enabled. DoDestroy removes it under the same flag.
        if(addListenerRefreshAppLink) Messenger.AddListener<string, bool>("mg_adChangeStateAppLink", OnRefreshAppLink);

        // Captured before DoStart first runs the appIsInstalled setter, which rewrites
        // parentalGate.
        _parentalGateState = widgetSettings.parentalGate;
    }

    protected override void DoStart()
    {
        appIsInstalled = _appsIdentifiersController.IsInstalled(appKey, true);
        CPUnityAnalyticsWrapper.SendAppLinkEvent(_uaEventType, "show", appKey, appKey);
    }

    protected override bool DoBreakTouch()
    {
        // A touch is dropped when widgets are locked, unless ignoreLockWidget is set, or when the
        // widget cannot execute.
        return (!ignoreLockWidget && AppState.instance.lockWidgets) || !widgetSettings.canExecute;
    }

    protected override void DoTouch()
    {
        // Installation is checked again here, so the gate decision below uses the current state.
        appIsInstalled = _appsIdentifiersController.IsInstalled(appKey, true);
        CPUnityAnalyticsWrapper.SendAppLinkEvent(_uaEventType, "touch", appKey, appKey);
        if (widgetSettings.parentalGate)
        {
            // Opening waits for the parental gate view's callback.
            AppState.instance.parentalGateSvc.CreateUIView(((p) => {
                _appsIdentifiersController.OpenApp(appKey, _uaEventType, referalsSource);
            }));
        }
        else
        {
            _appsIdentifiersController.OpenApp(appKey, _uaEventType, referalsSource);
        }
    }

    protected override void DoDestroy()
    {
        // The key check keeps removal from running when the Messenger table no longer has this
        // event.
        if(addListenerRefreshAppLink && Messenger.eventTable.ContainsKey("mg_adChangeStateAppLink"))
            Messenger.RemoveListener<string, bool>("mg_adChangeStateAppLink", OnRefreshAppLink);
    }
}
