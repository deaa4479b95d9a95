/*
 * Handles the Escape key for the UI. Each frame, unless a close is still settling or escape is
 * blocked, Escape first closes an open rate-app or info popup through its Close button. Failing
 * that, it closes the exit view when any view mode is set, or defers to the home-button listener
 * when that button is active. Otherwise it spawns the exit view and sets its mode flag.
 * OnCloseUIView clears that flag when the exit view reports closing.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class UIViewRecognizer : MonoBehaviour
{
    public GameObject exitView;
    public CyreDorUIViewMode ExitViewMode;

    public string cpUIViewName = "CPUIViewControl";
    public string pgUIViewName = "parentalGateUIView_L(Clone)";

    private AppState _appState;
    private bool _destroyingView;
    private GameObject _closingView;
    private OpenUIView _openUIView;
    private float _timeClose;

    void CloseView()
    {
        _destroyingView = false;
        // Escape does nothing here while the cross-promotion or parental-gate flag is set.
        if ((_appState.UIViewMode & CyreDorUIViewMode.CrossPromotionView) == CyreDorUIViewMode.CrossPromotionView)
        {
            return;
        }
        // The exit view is found by its clone name, e.g. a prefab named "Exit" becomes
        // "Exit(Clone)"; with no prefab the name is empty.
        string _closeViewName = exitView != null ? exitView.name + "(Clone)" : String.Empty;

        if ((_appState.UIViewMode & CyreDorUIViewMode.ParentalGateView) == CyreDorUIViewMode.ParentalGateView)
        {
            return;
        }

        _closingView = GameObject.Find(_closeViewName);

        if (_closingView != null)
        {
            CloseUIView hideButton = _closingView.GetComponentInChildren<CloseUIView>();
            if (hideButton == null)
            {
                // A found view without a CloseUIView returns before the click sound and the busy
                // window.
                return;
            }

            hideButton.Invoke("DoTouch", 0f);

        }
        // Also reached when no clone was found; Update then ends the busy state on its next frame
        // because _closingView is null.
        MgAudioHelper.Click();
        _destroyingView = true;
        _timeClose = Time.time;
    }
    void OnBreakCloseUIView(CyreDorUIViewMode mode)
    {
    }
    void Awake()
    {
        Messenger.AddListener<CyreDorUIViewMode>("CyreDorUIViewEvent.CloseUIView", OnCloseUIView);
        _appState = GlobalSingletonBehaviour<AppState>.instance;
        _openUIView = this.GetComponent<OpenUIView>();
    }

    void Update()
    {
        if (_destroyingView)
        {
            // Escape is ignored until the closed view is gone or one second has passed.
            if (_closingView == null || (Time.time - _timeClose) > 1f)
            {
                _destroyingView = false;
                _closingView = null;
            }
        }
        else
        {
            if (GUI_Reactions_New.blockingEsc)
                return;
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Popups are checked in this order, and each Escape closes only the first one
                // found.
                if (GameObject.Find("RateThisApp(Clone)") != null)
                {
                    GameObject.Find("RateThisApp(Clone)").FindChild("Close").GetComponentInChildren<CloseUIView>().Invoke("DoTouch", 0f);
                    Messenger.Broadcast("Rate_App_Close");
                    return;
                }

                if (GameObject.Find("infoUIViewLite(Clone)") != null)
                {
                    GameObject.Find("infoUIViewLite(Clone)").FindChild("Close").GetComponentInChildren<CloseUIView>().Invoke("DoTouch", 0f);
                    return;
                }

                if (GameObject.Find("infoUIView(Clone)") != null)
                {
                    GameObject.Find("infoUIView(Clone)").FindChild("Close").GetComponentInChildren<CloseUIView>().Invoke("DoTouch", 0f);
                    return;
                }

                
                if (_appState.UIViewMode != CyreDorUIViewMode.None)
                {
                    // Waits while any button touch is still in progress.
                    if (ButtonWidget.countTouchInProcess <= 0)
                    {
                        CloseView();
                    }
                }
                else
                {
                    if (GameObject.Find("01_button:home") != null && GameObject.Find("01_button:home").activeInHierarchy)
                    {
                        // Broadcasts only when a listener is registered; either way, no exit view
                        // opens.
                        if (Messenger.eventTable.ContainsKey("Esc_Button_Home"))
                        {
                            Messenger.Broadcast("Esc_Button_Home");
                        }
                        return;
                    }

                    GameObject exitView = Instantiate(this.exitView);

                    // Setting the flag routes the next Escape to CloseView.
                    _appState.UIViewMode |= ExitViewMode;
                    // Places the view ten units along world forward from the main camera.
                    exitView.transform.position = Camera.main.transform.position + Vector3.forward * 10;
                }
            }
        }
    }

    void OnCloseUIView(CyreDorUIViewMode mode)
    {
        if (mode != ExitViewMode)
            return;

        // Clears only the exit view's bits, keeping any other open view flags.
        GlobalSingletonBehaviour<AppState>.instance.UIViewMode &= ~ExitViewMode;
    }
    void OnDestroy()
    {
        _appState = null;
        _openUIView = null;
        _closingView = null;
    }
}
