/*
 * Declares contracts for creating an ad mechanism for each user ads type, for showing and closing
 * a parental gate view, and for announcing user category changes.
 */
using System;
using UnityEngine;

public interface IAdsmMechanismCreator
{
    IAdsmMechanism Create(UserAdsTypeEventArgs.UserAdsType userTpe);
}

public interface IParentalGateService
{
    /// <summary>
    /// Later overloads add a reject callback, a position and a scale, and each one returns a bool.
    /// </summary>
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Vector3 positionUIView, Vector3 localScaleUIView);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject);
    bool CreateUIView(Action<MonoBehaviour> parentalGateSuccess, Action<MonoBehaviour> parentalGateReject, Vector3 positionUIView, Vector3 localScaleUIView);
    /// <summary>
    /// The parent and reject callback default to null, so only the success callback is required.
    /// </summary>
    bool CreateUIView2(Action<MonoBehaviour> parentalGateSuccess, GameObject parentUIView = null, Action<MonoBehaviour> parentalGateReject = null);
    bool CloseUIView();
}

public interface IPayFreeUser
{
    event EventHandler<UserAdsTypeEventArgs> UserCategoryChanged;
}
