/*
 * Connects the hoop's parts. The score checker reports each ball that passes through the ring to
 * OnScore, which counts the goal on the hoop and on the ball, broadcasts it and plays the perfect
 * animation when the shot was perfect. Start installs that callback on the checker. Skin changes
 * go through HoopView, and position queries read the checker and the view.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Vexe.Runtime.Extensions;
using Vexe.Runtime.Types;

public class HoopController : Singleton<HoopController>
{
    public SpriteRenderer perfectEffect;

    public GameModeInfo GameModeInfo;
    public Bounds _bound;

    public HoopScoreChecker scoreChecker;
    public HoopView hoopView;
    public Cloth hoopCloth;

    public SpriteFrameByFrameAnimate PerfectAnimate;

    int _currentScoreGainFromThisHoop;

    public bool isDrawBound;

    void Start()
    {
        if (scoreChecker != null)
        {
            scoreChecker.SetTriggerCallback(OnScore);
        }
    }

    #region Public

    public bool AddColliderForCloth(CapsuleCollider col)
    {
        if (!hoopCloth)
            return false;
        // Returns false when no cloth is assigned; colliders already in the list are not added
        // twice. The cloth's array is a copy, so the grown list is assigned back.
        var colliders = new List<CapsuleCollider>(hoopCloth.capsuleColliders);
        if (!colliders.AddIfNotExists(col))
            return false;
        hoopCloth.capsuleColliders = colliders.ToArray();
        return true;
    }

    public void SetConfiguration(GameModeInfo info)
    {
        this.GameModeInfo = info;
    }

    public void UpdateSkin(string itemName)
    {
        SetSkin(SingletonDontDestroy<ItemHolder>.Instance.GetHoopItem(itemName));
    }

    public void SetBallCollider(CapsuleCollider ballCol)
    {
    }
    public Vector3 GetScorePosition()
    {
        return hoopView.GetScorePosition();
    }

    public Vector3 GetHoopPosition()
    {
        // GoldManager uses the x of this position as one end of the coin's random placement.
        return scoreChecker.gameObject.transform.position;
    }
    #endregion

    private void SetSkin(HoopItem item)
    {
        hoopView.SetSkin(item);
    }

    [Show]
    public void ShowPerfectEffect()
    {
        if(PerfectAnimate)
        {
            PerfectAnimate.gameObject.SetActive(true);
            // The animation object is active only while it plays; the completion callback hides it
            // again.
            PerfectAnimate.ShowAnimate(1, () => {

                PerfectAnimate.gameObject.SetActive(false);
                });
        }
    }

    #region Callback

    private void OnScore(BallController ball, bool isBallGoDown, bool isPerfect)
    {
        _currentScoreGainFromThisHoop++;

        // TimeMode reads scoredNumber when the ball is hidden, and a value above zero means the
        // shot is not a miss.
        ball.scoredNumber++;

        Log("On score triggered: " + (isBallGoDown ? "ball down" : "ball up") + (isPerfect ? " | Perfect" : "| "));
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnBallGoal(ball, isPerfect);

       if(isPerfect)
        {
            ShowPerfectEffect();
        }
    }

    #endregion
}
