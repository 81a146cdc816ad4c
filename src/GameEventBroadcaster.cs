/*
 * Central event hub: gameplay code calls an instance method, which logs and raises the matching
 * static event. The static events start with empty handlers, and subscribers attach to the class
 * without needing the instance. Because the events are static, subscriptions outlive the instance
 * and scene loads, so subscribers must remove themselves. Score listeners are kept separately in
 * an instance list that OnScore calls in order and OnDestroy clears.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameEventBroadcaster : SingletonDontDestroy<GameEventBroadcaster>
{
    /// <summary>
    /// Outside code can only add or remove its own handlers, so this empty initial handler stays
    /// and the event can be raised without a null check.
    /// </summary>
    public static event Action<BallController> OnBallShootedBroadcast = BallController => { };
    public static event Action<BallController> OnBallHidedBroadcast = BallController => { };
    public static event Action<BallController, bool> OnBallGoalBroadcast = (BallController ball, bool isPerfect) => { };
    public static event Action<int, int> OnChangeLivesBroadcast = (int lives, int amount) => { };
    public static event Action<int> OnChangeStageBroadcast = (int stage) => { };
    public static event Action<int> OnChangeRemainBallBroadcast = (int balls) => { };
    public static event Action<int, int> OnChangeScoreBroadcast = (int score, int amount) => { };
    public static event Action<int,int> OnChangeMeterBroadcast = (int score, int amount) => { };
    public static event Action<BonusType> OnGetBonusBroadcast = (BonusType type) => { };
    public static event Action<float> OnChangeTimeBroadcast = (float time) => { };
    public static event Action OnUserTouchScreenBroadcast = () => { };
    public static event Action<object> OnUnlockItemBroadcast = (object item) => { };
    public static event Action OnGameStartBroadcast = () => { };
    public static event Action OnGameEndBroadcast = () => { };
    public static event Action OnGameResumeBroadcast = () => { };
    public static event Action OnClearAllStagesBroadcast = () => { };
    public static event Action<int, int> OnChangeGoldNumberBroadcast = (int gold, int amount) => { };

    /// <summary>
    /// Score callbacks are kept per instance, unlike the static events above.
    /// </summary>
    public List<Action<int, bool>> _scoreListener = new List<Action<int, bool>>();

    public void OnChangeTime(float time)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeTime : " + time);
        OnChangeTimeBroadcast(time);
    }

    public void OnGetBonus(BonusType type)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnGetBonus : " + type.ToString());
        OnGetBonusBroadcast(type);
    }

    public void OnBallGoal(BallController ball, bool isPerfect)
    {
        // ball is dereferenced for logging before the broadcast, so it must not be null; the same
        // holds for OnBallShooted, OnBallHided and OnUnlockItem.
        Debug.Log("GameEventBroadcaster--> Broadcast OnBallGoal : " + ball.ToString() + " - Pefect :" + isPerfect);
        OnBallGoalBroadcast(ball, isPerfect);
    }

    public void OnChangeLives(int lives, int amount)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeLives : " + lives + " - amount :" + amount);
        OnChangeLivesBroadcast(lives, amount);
    }

    public void OnChangeStage(int stage)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeStage : " + stage);
        OnChangeStageBroadcast(stage);
    }

    public void OnChangeRemainBall(int remainBalls)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeRemainBall : " + remainBalls);
        OnChangeRemainBallBroadcast(remainBalls);
    }

    public void OnChangeScore(int score, int amount)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeScore : " + score + " - amount :" + amount);
        OnChangeScoreBroadcast(score, amount);
    }

    public void OnChangeMeter(int score, int amount)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeMeter : " + score + " - amount :" + amount);
        OnChangeMeterBroadcast(score, amount);
    }

    public void OnTouchScreen()
    {
        // Raised without logging, unlike the other broadcasts.
        OnUserTouchScreenBroadcast();
    }

    public void OnChangeGolds(int golds, int amount) {
        Debug.Log("GameEventBroadcaster--> Broadcast OnChangeStars : " + golds + " Amount : " + amount);
        OnChangeGoldNumberBroadcast(golds, amount);
    }

    public void OnBallShooted(BallController ball)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnBallShooted : " + ball.name);
        OnBallShootedBroadcast(ball);
    }

    public void OnBallHided(BallController ball)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnBallHided : " + ball.name);
        OnBallHidedBroadcast(ball);
    }

    public void OnStartGame()
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnStartGame ");
        // The count includes the permanent empty handler, so it is at least 1.
        if (OnGameStartBroadcast.GetInvocationList().Length > 0)
        {
            OnGameStartBroadcast();
        }
    }

    public void OnGameEnd()
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnGameEnd ");
        if (OnGameEndBroadcast.GetInvocationList().Length > 0)
        {
            OnGameEndBroadcast();
        }
    }

    public void OnGameResume()
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnGameResume ");
        if (OnGameEndBroadcast.GetInvocationList().Length > 0)
        {
            OnGameResumeBroadcast();
        }
    }

    public void OnClearAllStages()
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnClearAllStages ");
        OnClearAllStagesBroadcast();
    }

    public void OnUnlockItem(object item)
    {
        Debug.Log("GameEventBroadcaster--> Broadcast OnUnlockItem : <color=ograne>" + item.ToString() + "</color>");
        OnUnlockItemBroadcast(item);
    }

    void OnDestroy()
    {
        // Only the score listener list is cleared; handlers on the static events remain attached.
        _scoreListener.Clear();
    }

    public void AddScoreListener(Action<int, bool> listener)
    {
        // Delegate equality treats the same method on the same target as equal, so adding the same
        // method group twice is ignored.
        if (!_scoreListener.Contains(listener))
        {
            _scoreListener.Add(listener);
        }
    }

    public void RemoveScoreListener(Action<int, bool> listener)
    {
        if (_scoreListener.Contains(listener))
        {
            _scoreListener.Remove(listener);
        }
    }

    public void OnScore(int score = -1, bool isPerfect = false)
    {
        // The default of -1 makes a call with no arguments do nothing; a score of 0 is still
        // broadcast.
        if (score < 0)
            return;
        Debug.Log("GameEventBroadcaster--> Broadcast OnScore : " + score);
        // Listeners must not add or remove score listeners while being called, because
        // List.ForEach throws when the list changes during iteration.
        _scoreListener.ForEach(l => l(score, isPerfect));
    }
}
