/*
 * End-of-game popup for classic mode that shows the score, best score and stars earned. It offers
 * a retry that runs a callback set from outside, a rewarded video request, a rating link and a
 * return to the home scene. Retry and home both go through HidePopUp, which passes the follow-up
 * action on to Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Vexe.Runtime.Extensions;

public class PopupGameEndClassic : PopupBase
{
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI bestScoreText;
    public TextMeshProUGUI starsNumberText;
    public Button watchVideoBtn;

    private System.Action retryCallback;
    private System.Action nextCallback;

    private int currentAddStars;

    public PopupGameEndClassic() { }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Each label is written only when it is assigned, and all three numbers are formatted by
    /// BasketUtil.GetScoreText.
    /// </summary>
    public void SetUp(int score, int bestScore, int stars)
    {
        currentAddStars = stars;

        // Score
        if (scoreText)
            scoreText.text = BasketUtil.GetScoreText(score);

        // bestScore
        if (bestScoreText)
            bestScoreText.text = BasketUtil.GetScoreText(bestScore);

        // Star
        if (starsNumberText)
            starsNumberText.text = BasketUtil.GetScoreText(stars);

        // The video button is clickable only when the device reports some network reachability,
        // whether carrier data or local network.
        watchVideoBtn.interactable = Application.internetReachability != NetworkReachability.NotReachable;

    }

    public void SetRetryCallback(System.Action callback)
    {
        retryCallback = callback;
    }

    /// <summary>
    /// If SetRetryCallback was never called, a null callback is passed to Hide.
    /// </summary>
    public void OnTouchRetryButton()
    {
        HidePopUp(retryCallback);
    }

    public void OnTouchWatchVideoCallback()
    {
        // The button is turned off before the request so the player cannot start a second video
        // request while one is pending.
        watchVideoBtn.interactable = false;

        SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(() =>
        {
        }, () =>
        {
            SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Watch video failed", "OK");
        });
    }

    public void OnTouchRatingButton()
    {
        Application.OpenURL(Constant.RATING_URL);
    }

    public void OnTouchHomeButton()
    {
        // The home scene is loaded from the callback handed to Hide rather than straight away.
        HidePopUp(() =>
        {
            SceneUtil.LoadScene("HomeScene");
        });
    }

    private void HidePopUp(System.Action callback)
    {
        Hide(callback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b =>
        {
            b.interactable = false;
        });
    }
}
