/*
 * Shows the stage-complete panel. NextStage calls SetUp with the finished stage, bonus lives,
 * stars and a dismiss callback, and then Show fades the panel in and animates the stars. Tapping
 * next calls Hide, which fades the panel out, runs both callbacks and deactivates it.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIDoneStage : Singleton<UIDoneStage>
{
    public CanvasGroup view;
    public Image ballSprite;
    public TextMeshProUGUI bonusBallNumber;
    public TextMeshProUGUI stageText;
    public UIStars stars;
    private int nextStage;
    private int bonusBall;
    private int starsNum;
    private int doneStage;
    private Action dismissCallback;

    private void Start()
    {
        // The ball icon is set once at Start from the user's current ball item.
        ballSprite.sprite = SingletonDontDestroy<ItemHolder>.Instance.GetBallItem(BasketUser.GetUserInfo().currentBallItemName).ball;
    }

    public void SetUp(int doneStage, int bonusBall, int starsNum, Action callback = null)
    {
        this.bonusBall = bonusBall;
        this.starsNum = starsNum;
        this.dismissCallback = callback;
        bonusBallNumber.text = "x" + bonusBall;
        // Appending string.Empty turns the stage number into text.
        stageText.text = doneStage + string.Empty;
        // The stars are set with -1 here; the real count is animated only after Show's fade
        // completes.
        stars.SetUp(-1);
    }
    public void Show(Action callback = null)
    {
        view.gameObject.SetActive(true);
        view.alpha = 0f;
        view.DOFade(1, 0.35f).OnComplete(()=> {
            stars.SetStarWithAnimate(starsNum);
            if(callback != null)
                callback();
        }); 
    }

    public void Hide(Action callback = null)
    {
        view.DOFade(0, 1).SetEase(Ease.OutExpo).OnComplete(()=> {
            if(callback != null)
                callback();
            // dismissCallback runs after the optional callback and before the panel is
            // deactivated.
            if (dismissCallback != null)
                dismissCallback();
            view.gameObject.SetActive(false);
        });
    }

    public void OnTouchNextStage()
    {
        Hide();
    }
}
