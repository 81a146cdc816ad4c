/*
 * Stage info popup whose cancel and play buttons disable all buttons and hide it, play also
 * handing playCallback to Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Vexe.Runtime.Extensions;

public class PopupStageInfo : PopupBase
{
    public TextMeshProUGUI stageNotext;
    public Text levelInfoText;
    public Button playButton;

    private System.Action playCallback;

    public PopupStageInfo() { }

    public void OnTouchCancelButton()
    {
        DisableAllButtons();

        Hide();
    }

    public void OnTouchPlayButton()
    {
        // Buttons are disabled before hiding so the play action cannot be triggered twice.
        DisableAllButtons();

        Hide(playCallback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b =>
        {
            b.interactable = false;
        });
    }
}
