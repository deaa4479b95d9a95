/*
 * Every CreateUIView overload funnels into Create, which loads the gate's prefab from Resources.
 * Create keeps the view, the right button and both callbacks in fields, and it sets the
 * ParentalGateView bit in AppState's uiViewMode. Answer and CloseUIView clear all of these and
 * drop that bit again, so after either of them Create can run again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// A product of two numbers that a grown-up picks among the answer buttons; one gate at a time.
/// The right answer calls the success callback and broadcasts mg_pgSuccess, a wrong one or the
/// close button calls the reject callback; either closes the gate first.
/// </summary>
public class ParentalGate : IParentalGateService
{
    /// <summary>
    /// The prefab needs direct children named question, which holds a Text, and answers, whose
    /// ParentalGateButtons each hold a Text.
    /// </summary>
    const string prefabUri = "parentalGateUIView_L";

    private GameObject _view;
    private MonoBehaviour _rightAnswer;
    private Action<MonoBehaviour> _success;
    private Action<MonoBehaviour> _reject;

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess)
    {
        return Create(parentalGateSuccess, null, null, null, null);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView)
    {
        return Create(parentalGateSuccess, null, null, positionUIView, null);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView, Vector3 localScaleUIView)
    {
        return Create(parentalGateSuccess, null, null, positionUIView, localScaleUIView);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject)
    {
        return Create(parentalGateSuccess, parentalGateReject, null, null, null);
    }

    public bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Vector3 positionUIView, Vector3 localScaleUIView)
    {
        return Create(parentalGateSuccess, parentalGateReject, null, positionUIView, localScaleUIView);
    }

    public bool CreateUIView2(Action<MonoBehaviour> parentalGateSuccess, GameObject parentUIView = null, Action<MonoBehaviour> parentalGateReject = null)
    {
        return Create(parentalGateSuccess, parentalGateReject, parentUIView, null, null);
    }

    bool Create(Action<MonoBehaviour> success, Action<MonoBehaviour> reject, GameObject parent, Vector3? position, Vector3? scale)
    {
        // A second gate is refused while one is open, and the caller sees it in the false result.
        if (_view != null)
            return false;
        var prefab = Resources.Load(prefabUri) as GameObject;
        if (prefab == null)
            return false;

        // Position is set in world space and scale locally, after the view is parented.
        _view = parent ? (GameObject)Object.Instantiate(prefab, parent.transform) : Object.Instantiate(prefab);
        if (position.HasValue)
            _view.transform.position = position.Value;
        if (scale.HasValue)
            _view.transform.localScale = scale.Value;

        _success = success;
        _reject = reject;
        // This bit makes AppState.isShowParentalGate and lockWidgets true until CloseUIView clears
        // it.
        GlobalSingletonBehaviour<AppState>.instance.uiViewMode |= CyreDorUIViewMode.ParentalGateView;

        // Int Range leaves out the upper bound, so a and b run from 2 to 9.
        int a = UnityEngine.Random.Range(2, 10);
        int b = UnityEngine.Random.Range(2, 10);
        _view.FindChild("question").GetComponent<Text>().text = a + " x " + b + " = ?";

        // The wrong answers are the neighbours of the right one in the table of a.
        var answers = _view.FindChild("answers").GetComponentsInChildren<ParentalGateButton>();
        // Example: a = 3, b = 4, four buttons, right = 1: the buttons read 9, 12, 15 and 18, and
        // the second, 12, is 3 x 4.
        int right = UnityEngine.Random.Range(0, answers.Length);
        _rightAnswer = answers[right];
        for (int i = 0; i < answers.Length; i++)
            answers[i].GetComponent<Text>().text = (a * (b + i - right)).ToString();

        return true;
    }

    public void Answer(MonoBehaviour button)
    {
        bool passed = button == _rightAnswer;
        // The callback is read before CloseUIView clears the fields and runs after it, so the
        // callback can open a new gate.
        var callback = passed ? _success : _reject;
        CloseUIView();

        if (callback != null)
            callback(button);
        if (passed)
            Messenger.Broadcast("mg_pgSuccess");
    }

    public bool CloseUIView()
    {
        // With no gate open, the call does nothing and returns false.
        if (_view == null)
            return false;

        Object.Destroy(_view);
        _view = null;
        _rightAnswer = null;
        _success = null;
        _reject = null;
        // Only the gate's bit is cleared; other open views keep theirs.
        GlobalSingletonBehaviour<AppState>.instance.uiViewMode &= ~CyreDorUIViewMode.ParentalGateView;
        return true;
    }
}
