/*
 * Tutorial popup for one game mode that shows a text and, on start, stores whether this tutorial
 * should appear again before running an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PopupInfomation : PopupBase
{
    public Toggle dontShowToggle;
    public TextMeshProUGUI contentText;

    private string _text;
    private GameModeType _type;
    private System.Action _dismissCallback;

    public PopupInfomation() { }

    public void SetUp(string text, GameModeType type, System.Action callback = null)
    {
        // Set up text content
        _text = text;
        _type = type;
        _dismissCallback = callback;

        // Stored texts carry a literal backslash followed by n, so "Aim\nShoot" written that way
        // is split onto two lines.
        contentText.text = text.Replace("\\n", "\n");
        contentText.alignment = TextAlignmentOptions.Left;
    }

    /// <summary>
    /// The toggle means "don't show again", so its inverse is saved for _type; the callback runs
    /// before the popup is hidden.
    /// </summary>
    public void OnTouchStartGame()
    {
        // Set dont show any more in database
        DataUtil.SetShowTutorial(!dontShowToggle.isOn, _type);

        // do callback
        if (_dismissCallback != null)
            _dismissCallback();

        Hide();
    }
}
