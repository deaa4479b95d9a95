/*
 * A button that closes the Get Full Version view by broadcasting mg_gfvCloseUIView, which
 * GFVController handles. The Escape key triggers the same touch path unless a parental gate is
 * showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FullInspector;


/// <summary>
/// Закрытие ресурса
/// Send: Event GfvCloseUIView до закрытия
/// Send: Event GfvAfterCloseUIView после закрытия
/// </summary>
[DisallowMultipleComponent]
public class GFVCloseView : ButtonWidget
{

  [InspectorCategory("Action")]
  [InspectorMargin(16)]
  [InspectorHeader("Закрытие Get Full Version UIView:")]
  public bool callUnloadAssets;

  protected override bool DoBreakTouch()
  {
    var res = base.DoBreakTouch();
    // A touch is also ignored while GFVController is already running its delayed close.
    if (!res) res = GlobalSingletonBehaviour<GFVController>.instance.isClosingView;
    return res;
  }


  protected override void DoTouch()
  {
    if (GlobalSingletonBehaviour<GFVController>.instance.isClosingView) return;

    GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(typeof(GetFullVersionButton).Name, new Dictionary<string, object>
        { 
          { "action", "close"},
        });

    Messenger.Broadcast("mg_gfvCloseUIView");
  }


  protected override void DoDestroy()
  {
    if (callUnloadAssets)
    {
      Resources.UnloadUnusedAssets();
    }
  }

  void Update()
  {
    if (Input.GetKeyUp(KeyCode.Escape) && !GlobalSingletonBehaviour<AppState>.instance.isShowParentalGate)
    {
      // Clearing input for the frame keeps the same Escape release from being handled again by
      // other scripts.
      Input.ResetInputAxes();
      Touch();
    }
  }
}
