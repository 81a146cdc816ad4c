/*
 * Pause popup that hides itself and then hands control to a resume or back-to-home callback set
 * through SetUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPause : PopupBase
{
    private System.Action resumeCallBack;
    private System.Action backToHomeCallback;

    public PopupPause() { }

    /// <summary>
    /// Either callback may be null; it is passed to Hide unchanged.
    /// </summary>
    public void SetUp(System.Action resume, System.Action backToHome)
    {
        resumeCallBack = resume;

        backToHomeCallback = backToHome;
    }

    public void OnTouchResumeButton()
    {
        Hide(resumeCallBack);
    }

    public void OnTouchBackToHomeButton()
    {
        Hide(backToHomeCallback);
    }
}
