/*
 * Shows a countdown pop-up that offers to continue, with either a BALL or a TIME panel. SetUp must
 * run before Show. It stores the two callbacks, picks which panel and which fill image the
 * countdown drives, and disables the skip button. Once the show animation finishes, a tween drains
 * that image's fill from 1 to 0 over Constant.WATCH_VIDEO_DURATION and then acts as a skip. The
 * skip button becomes usable one second later. Either button kills the tween, disables every child
 * button and hides the pop-up with its own callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupContinues : PopupBase
{
    public Button skipButton;
    public Image ballSprite;
    public Image timeTimer;
    public Image ballTimer;
    public GameObject timePanel;
    public GameObject ballPanel;

    private Tweener timerTweener;
    private Action onHideCallback;
    private Action onOkCallback;
    private ContinuesRewardType type;
    /// <summary>
    /// Set only in SetUp, and only for BALL or TIME; any other reward type leaves it as it was.
    /// </summary>
    private Image timerFiller;

    public void SetUp(Action onHide, Action onOk, ContinuesRewardType rewardType)
    {
        onHideCallback = onHide;
        onOkCallback = onOk;
        // Stays disabled until one second after the show animation ends; see Show.
        skipButton.interactable = false;

        var allItem = SingletonDontDestroy<ItemHolder>.Instance;
        // Displays the sprite of the user's current ball item.
        ballSprite.sprite = allItem.GetBallItem(BasketUser.GetUserInfo().currentBallItemName).ball;

        type = rewardType;
        timePanel.SetActive(false);
        ballPanel.SetActive(false);
        switch (type)
        {
            case ContinuesRewardType.BALL:
                ballPanel.SetActive(true);
                timerFiller = ballTimer;
                break;
            case ContinuesRewardType.TIME:
                timePanel.SetActive(true);
                timerFiller = timeTimer;
                break;
        }
    }

    public override void Show(Action didShowCallback = null)
    {
        if (cachedGO == null)
        {
            return;
        }

        Debug.Log("Show [" + cachedGO.name + "]" + PopupManager.LC_POPUP_MANAGER);

        DoShow(() =>
        {
            timerTweener =
                DOVirtual.Float(1f, 0f, Constant.WATCH_VIDEO_DURATION, (f) => timerFiller.fillAmount = f)
                    .OnComplete(OnTouchSkipButton);
            // The true argument makes the one-second delay ignore Time.timeScale, so the button
            // unlocks even while game time is scaled to zero.
            DOVirtual.DelayedCall(1f, () => skipButton.interactable = true, true);
        }, SingletonDontDestroy<PopupManager>.Instance.GetAnimationsByType(this.AnimationType));
    }

    public void OnTouchOkButton()
    {
        DisableAllButtons();
        // Killing the tween without completing it keeps its OnComplete from also calling
        // OnTouchSkipButton once this hide has started.
        if (timerTweener != null)
        {
            timerTweener.Kill();
        }
        Hide(onOkCallback);
    }

    public void OnTouchSkipButton()
    {
        DisableAllButtons();
        if (timerTweener != null)
        {
            timerTweener.Kill();
        }
        Hide(onHideCallback);
    }

    void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => b.interactable = false);
    }
}
