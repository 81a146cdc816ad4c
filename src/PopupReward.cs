/*
 * Reward popup that shows a won ball or hoop, starts an endless glow animation, plays the reward
 * sound, and on collect fades its dim background and hides with the stored callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupReward : PopupBase
{
    public Text missionText;
    public UIBall ball;
    public UIHoop hoop;
    public GameObject glowObj;

    public Image dimBackground;

    private System.Action dismissCallback;

    public PopupReward() { }

    /// <summary>
    /// The object need to set up UI. 
    /// Can using as a BallItem or HoopItem. 
    /// If not correct type the process will be terminated
    /// </summary>
    public void SetUp(object item, System.Action callback = null)
    {
        // When the item is neither a BallItem nor a HoopItem, the ball and hoop keep their current
        // visibility, but the glow and sound still start.
        dismissCallback = callback;

        if (item is BallItem)
        {
            var ballItem = item as BallItem;

            hoop.gameObject.SetActive(false);
            ball.gameObject.SetActive(true);

            ball.SetUp(ballItem);
        }

        if (item is HoopItem)
        {
            hoop.gameObject.SetActive(true);
            ball.gameObject.SetActive(false);

            hoop.SetUp(item as HoopItem);
        }

        DoGlowAnimate();

        SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.REWARD);
    }

    void DoGlowAnimate()
    {
        // Without a glow object, no animation runs.
        if (!glowObj)
            return;

        // WorldAxisAdd turns the object by a further 360 degrees around z every 3 seconds, looping
        // forever.
        glowObj.transform.DORotate(new Vector3(0, 0, 360), 3, RotateMode.WorldAxisAdd).SetLoops(-1);

        var sequence = DOTween.Sequence();
        // The scale pulses to 1.2 and back to 0.9, one second each, so one full cycle takes two
        // seconds and repeats endlessly.
        sequence.Append(glowObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 1f));

        sequence.Append(glowObj.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 1f));

        sequence.SetLoops(-1);
    }

    public void OnTouchGetButton()
    {
        DisableAllButtons();

        // The dim image fades to transparent over 0.3 seconds alongside the hide.
        dimBackground.DOFade(0, 0.3f);

        Hide(dismissCallback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b =>
        {
            b.interactable = false;
        });
    }
}
