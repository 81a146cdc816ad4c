/*
 * Yes/no popup that shows a message with two labelled buttons and hides itself, passing the
 * callback for the button pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupYesNo : PopupBase
{
    public Text messageContentLabel;
    public Text cancelLabel;
    public Text okLabel;

    private System.Action _cancelCallback;
    private System.Action _okCallback;

    public PopupYesNo() { }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Sets up visual.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="cancelText">Cancel text.</param>
    /// <param name="okText">Ok text.</param>
    /// <param name="okCallback">Ok callback.</param>
    /// <param name="cancelCallback">Cancel callback.</param>
    public void SetUp(string key, string cancelText = "Cancel", string okText = "OK",
        System.Action okCallback = null, System.Action cancelCallback = null)
    {
        // Each label is written only when it is assigned.
        if (messageContentLabel != null)
        {
            messageContentLabel.text = key;
        }

        if (cancelLabel != null)
        {
            cancelLabel.text = cancelText;
        }

        if (okLabel != null)
        {
            okLabel.text = okText;
        }

        _cancelCallback = cancelCallback;
        _okCallback = okCallback;
    }

    public void OnClick_Cancel()
    {
        // A null cancel callback is passed to Hide as is.
        Hide(_cancelCallback);
    }

    public void OnClick_OK()
    {
        // A null OK callback is passed to Hide as is.
        Hide(_okCallback);
    }
}
