/*
 * A button that sends the user to the full version of the app. After the gate checks, it logs
 * analytics and opens the full-version URI, optionally behind a parental gate, then broadcasts
 * mg_gfvCloseUIView so GFVController closes its view. When full-version tracking is on and the
 * full version app is already installed, the touch is stopped and an mg_fvtAction CreateUIView
 * message is sent instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FullInspector;

/// <summary>
/// Кнопка с базовый вариантом вызова перехода
/// </summary>
[DisallowMultipleComponent]
public class GetFullVersionButton : ButtonWidget {
  #region Setup settings
  /// <summary>
  /// Переход в стор на полную версию приложения
  /// </summary>
  [InspectorMargin(16)]
  [InspectorCategory("Action"), InspectorHeader("Переход в стор на полную версию приложения")]
  public bool checkShowUIView;

  /// <summary>
  /// Если false то позволяет блокировать обработку Touch через 
  /// AppState.instance.lockWidgets
  /// </summary>
  [InspectorTooltip("Если false то позволяет блокировать обработку Touch через AppState.instance.lockWidgets")]
  [InspectorCategory("Action")]
  public bool ignoreLockWidget;

  [InspectorCategory("Action")]
  [InspectorShowIf("usingPlayMaker")]
  [InspectorTooltip("Отпралять сообщение в PM: MG_GFV_BUTTON_DO_TOUCH")]
  public bool broadcastDoTouchPMEvent;

  /// <summary>
  /// Проверять полную покупку
  /// </summary>
  [InspectorCategory("Action")]
  public bool checkFullVersion = true;

  #endregion


  #region Touch
  bool StartFVT()
  {
    var appSettings = AppSettings.instance;

    // Returning true here makes DoBreakTouch stop the touch, so false means the normal store path
    // runs.
    if (!appSettings.appInfo.trackFullVersion)
      return false;
    if (SysUtilsProxy.AppIsInstalled(appSettings.appInfo.GetFullVersionAppUrl()))
    {
      Messenger.Broadcast<FVTAction>("mg_fvtAction", FVTAction.CreateUIView);
      return true;
    }

    return false;
  }

  protected override bool DoBreakTouch()
  {
    var appState = GlobalSingletonBehaviour<AppState>.instance;
    // The touch is stopped in three cases: the widget cannot execute, checkShowUIView is set while
    // some view is already shown, or widgets are locked and this button does not ignore the lock.
    if (!widgetSettings.canExecute || ((checkShowUIView && appState.isShowUIView) || (appState.lockWidgets && !ignoreLockWidget)))
      return true;

    return checkFullVersion ? StartFVT() : false;
  }

  protected override void DoTouch()
  {
    string headerName = GetType().Name;
    string targetName = string.Empty;
    string action = name;
    
    

    var gfvController = GlobalSingletonBehaviour<GFVController>.instance;
    var appInfo = AppSettings.instance.appInfo;
  

    // When GFVController holds the object that opened its view, that object's name is appended,
    // for example GetFullVersionButton-Panel for a sender named Panel.
    if (gfvController.senderEvent != null)
    {
      targetName = gfvController.senderEvent.name;
      headerName += "-" + targetName;
    }


    action = action.ToUnityAnalytics();
    targetName = targetName.ToUnityAnalytics();
    GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(headerName, new Dictionary<string, object>
        {
          { "target", targetName},
          { "action", "touch"},
        });

    if (widgetSettings.parentalGate)
    {
      // With a parental gate, the open event, the URI and the close broadcast happen only inside
      // the gate's callback; without one they run at once.
      GlobalSingletonBehaviour<AppState>.instance.parentalGateSvc.CreateUIView((p) =>
      {
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(headerName, new Dictionary<string, object>
            {
              { "target", targetName},
              { "action", "open"},
            });
        
        MgCommonUtils.OpenUriWithAudit(this, appInfo.GetFullVersionUri());
        Messenger.Broadcast("mg_gfvCloseUIView");
      });
    }
    else
    {
      GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(headerName, new Dictionary<string, object>
            {
              { "target", targetName},
              { "action", "open"},
            });
        
      MgCommonUtils.OpenUriWithAudit(this, appInfo.GetFullVersionUri());
      Messenger.Broadcast("mg_gfvCloseUIView");
    }
  }
  #endregion
}
