/*
 * Owns the single Get Full Version view. It listens for mg_gfvCreateUIView to load and instantiate
 * the language-specific prefab, and for mg_gfvCloseUIView to destroy the view after a configured
 * delay. While the view is open, its mode bits are ORed into AppState.uiViewMode and the sending
 * object is kept for callers such as GetFullVersionButton. The closing flag blocks repeated
 * closes, and close buttons read it to ignore touches until the release finishes.
 */
using UnityEngine;

public class GFVController : GlobalSingletonBehaviour<GFVController>
{
  #region fields

  GameObject _gfvUIViewInstance = null;
  CyreDorUIViewMode _gfvUIViewMode = CyreDorUIViewMode.None;
  GameObject _senderEvent = null;
  bool __isclosing = false;
  #endregion

  #region Create/Close UIView
  bool CreateUIView(GameObject parentUIView, GameObject sender)
  {
    // Only one view may exist, so a second create request returns false and leaves the state
    // untouched, as a missing prefab does below.
    if (_gfvUIViewInstance != null || _gfvUIViewMode != CyreDorUIViewMode.None)
      return false;

    var prefabs = AppSettings.instance.iap.getFullVersionUriPrefabs;

    var uri = prefabs.SafeGetByDefKey(GlobalSingletonBehaviour<AppState>.instance.currentLang, AppSettings.instance.ui.defaultLang);
    var goprefab = Resources.Load(uri) as GameObject;

    if (goprefab == null) return false;

    _gfvUIViewInstance = Instantiate(goprefab);
    _gfvUIViewMode = AppSettings.instance.iap.getFullVersionViewMode;
    GlobalSingletonBehaviour<AppState>.instance.uiViewMode |= _gfvUIViewMode;
    _gfvUIViewInstance.name = goprefab.name;
    _senderEvent = sender;

    if (parentUIView)
    {
      // Reparenting keeps the world transform, so the local position and scale are copied back
      // from the prefab to place the view inside the parent.
      _gfvUIViewInstance.transform.parent = parentUIView.transform;
      _gfvUIViewInstance.transform.localPosition = goprefab.transform.localPosition;
      _gfvUIViewInstance.transform.localScale = goprefab.transform.localScale;
    }

    return true;
  }

  void OnCreateUIView(GameObject parentUIView, GameObject sender = null)
  {
    bool done = CreateUIView(parentUIView, sender);
    Messenger.Broadcast<bool>("mg_gfvShowUIView", done);
  }
  public bool isClosingView
  {
    get { return __isclosing; }
  }

  void OnCloseUIView()
  {
    if (__isclosing || _gfvUIViewInstance == null) return;
    __isclosing = true;
    
    var iapSettings = AppSettings.instance.iap;
    // After timeWaitBeforeClose seconds the view is released. mg_gfvAfterCloseUIView goes out only
    // if a mode was still set, and the flag is cleared either way.
    StartCoroutine(MgCoroutineHelper.WaitThenCallback(iapSettings.timeWaitBeforeClose, () =>
    {
      var done = RealaseUIView();

      if (done)
        Messenger.Broadcast("mg_gfvAfterCloseUIView");

      __isclosing = false;
    }));
  }

  public bool RealaseUIView()
  {
    _senderEvent = null;
    var app = GlobalSingletonBehaviour<AppState>.instance;
    // Clears only this view's bits: with uiViewMode 0b0110 and a stored mode of 0b0100, the result
    // is 0b0010.
    app.uiViewMode = (app.uiViewMode & ~_gfvUIViewMode);
    bool res = _gfvUIViewMode != CyreDorUIViewMode.None;
    _gfvUIViewMode = CyreDorUIViewMode.None;

    if (_gfvUIViewInstance != null)
    {
      Destroy(_gfvUIViewInstance);
      _gfvUIViewInstance = null;
    }
    return res;
  }
  #endregion

  public GameObject senderEvent
  {
    get { return _senderEvent; }
  }

  #region Mono override

  protected override void DoAwake()
  {
    Messenger.AddListener<GameObject, GameObject>("mg_gfvCreateUIView", OnCreateUIView);
    Messenger.AddListener("mg_gfvCloseUIView", OnCloseUIView);
  }

  protected override void DoDestroy()
  {
    if (Messenger.eventTable.ContainsKey("mg_gfvCreateUIView"))
      Messenger.RemoveListener<GameObject, GameObject>("mg_gfvCreateUIView", OnCreateUIView);

    if (Messenger.eventTable.ContainsKey("mg_gfvCloseUIView"))
      Messenger.RemoveListener("mg_gfvCloseUIView", OnCloseUIView);
  }
  #endregion

}
