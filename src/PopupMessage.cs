using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupMessage : PopupBase
{
    public Text messageContent; // Content need to be show
    public Text textDismiss;    // Content of Dismiss button

    private System.Action _callDismiss; // Callback function when touch dismiss button

    public PopupMessage() { }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Sets up visual.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="dismissText">Dismiss text.</param>
    /// <param name="dismissCallBack">Dismiss call back.</param>
    public void SetUp(string key, string dismissText = "OK", System.Action dismissCallBack = null)
    {
        // Labels are optional in the prefab; missing ones are skipped without error.
        if (messageContent != null)
        {
            messageContent.text = key;
        }

        if (textDismiss != null)
        {
            textDismiss.text = dismissText;
        }

        _callDismiss = dismissCallBack;
    }

    public void OnClick_Dismiss()
    {
        // The dismiss callback goes through Hide, so a null callback simply closes the popup.
        Hide(_callDismiss);
    }
}
