/*
 * Shows the stage banner. SetStage writes the label, Show fades in the background and squashes the
 * text in from a wide, flat scale, and Hide plays the reverse.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class NextStageView : MonoBehaviour
{
    public TextMeshProUGUI stageText;
    public Image background;

    public void SetStage(int stage)
    {
        stageText.text = "STAGE " + stage;
    }

    public void Show(Action callback = null)
    {
        var color = background.color;
        color.a = 0f;
        background.DOFade(1, 0.35f);
        stageText.DOFade(1, 0.5f).SetEase(Ease.InExpo);
        stageText.transform.localScale = new Vector2(10, 0.05f);
        // The callback runs when the 0.75 s scale tween ends, after both fades have finished.
        stageText.transform.DOScale(new Vector2(1, 1), 0.75f).SetEase(Ease.OutExpo).OnComplete(() => {
            if(callback != null)
                callback();
        });
    }

    public void Hide(Action callback = null)
    {
        // Hide's callback waits for the one-second background fade, which outlasts the half-second
        // text tweens.
        background.DOFade(0, 1).SetEase(Ease.OutExpo).OnComplete(()=> {
            if(callback != null)
                callback();
        });
        stageText.transform.DOScale(new Vector2(10, 0.05f), 0.5f).SetEase(Ease.InExpo);
        stageText.DOFade(0, 0.5f).SetEase(Ease.OutExpo);
    }
}
