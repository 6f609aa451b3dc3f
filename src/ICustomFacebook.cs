using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Every call except ActivateApp and CallFBInit reports through a UnityAction callback rather than
/// a return value. SubmitScore's callback gets a bool and a string; GetUserInfo gives one FbUser,
/// ReadFriendsInfo a list.
/// </summary>
public interface ICustomFacebook
{
    /// <summary>
    /// Activates the app.
    /// </summary>
    void ActivateApp();

    /// <summary>
    /// Calls the FB init.
    /// </summary>
    void CallFBInit();

    /// <summary>
    /// Looging.
    /// </summary>
    /// <param name="CompleteMethod">Complete method.</param>
    void CallFBLogin(UnityAction CompleteMethod);

    /// <summary>
    /// Shares the on facebook.
    /// </summary>
    /// <param name="CompleteMethod">Complete method.</param>
    void ShareOnFacebook(UnityAction CompleteMethod);

    /// <summary>
    /// Gets the user info.
    /// </summary>
    /// <param name="CompleteMethod">Complete method.</param>
    void GetUserInfo(UnityAction<FbUser> CompleteMethod);

    /// <summary>
    /// Reads the friends info.
    /// </summary>
    /// <param name="CompleteMethod">Complete method.</param>
    void ReadFriendsInfo(UnityAction<List<FbUser>> CompleteMethod);

    /// <summary>
    /// Submits the score.
    /// </summary>
    /// <param name="score">Score.</param>
    /// <param name="CompleteMethod">Complete method.</param>
    void SubmitScore(int score, UnityAction<bool, string> CompleteMethod);
}
