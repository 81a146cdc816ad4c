/*
 * Runs the timed game mode from broadcaster events once AddHandler has subscribed them, and Excute
 * must supply the GameModeInfo first. A game start resets the counters, reaches level 1, starts
 * the countdown and spawns a ball. Each shot counts toward the next level and queues the next
 * ball. Each goal raises the combos and adds score and 10 seconds, while a hidden ball that never
 * scored clears the combos. When the countdown reaches zero, GameEnd offers a continue or ends the
 * game.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Vexe.Runtime.Types;

public class TimeMode : IGameMode
{
    private GameModeInfo Info;
    /// <summary>
    /// Counts the shots fired since the last level increase.
    /// </summary>
    private int _neededBallToIncreaseLevel;
    private int _currentScore;
    private int _bestScore;
    private int _currentCombo;
    private int _currentLevel;
    private int _neededComboForInscreaseBallLevel;
    private float _currentTime;
    private Tween _countdownTween;
    private int _currentLongAimCheckedCombo;

    public void Excute(GameModeInfo info)
    {
        Info = info;
    }

    public void AddHandler()
    {
        GameEventBroadcaster.OnBallShootedBroadcast += OnBallShooted;
        GameEventBroadcaster.OnGameStartBroadcast += OnGameStart;
        GameEventBroadcaster.OnBallHidedBroadcast += OnHidedBall;
        GameEventBroadcaster.OnBallGoalBroadcast += OnGoal;
    }

    public void RemoveHandler()
    {
        GameEventBroadcaster.OnBallShootedBroadcast -= OnBallShooted;
        GameEventBroadcaster.OnGameStartBroadcast -= OnGameStart;
        GameEventBroadcaster.OnBallHidedBroadcast -= OnHidedBall;
        GameEventBroadcaster.OnBallGoalBroadcast -= OnGoal;
        // Stops the countdown so that no GameEnd fires after the handlers are removed.
        _countdownTween.Kill();
    }

    private void OnBallShooted(BallController ball)
    {
        _neededBallToIncreaseLevel++;
        CheckToIncreaseLevel();
        // The next ball comes 0.5 s later, and only if the game has not ended and time remains.
        DOVirtual.DelayedCall(0.5f, SpawnBall);
    }

    /// <summary>
    /// HoopController.OnScore raises scoredNumber, so a value of zero means the ball went through
    /// no hoop.
    /// </summary>
    private void OnHidedBall(BallController ball)
    {
        // if this ball was scored => not a miss
        if(ball.scoredNumber <= 0)
        {
            // This ball hiended without any score => is a missed shot
            OnMissShot();
        }
    }

    private void OnGoal(BallController ball, bool isPerfect)
    {
        // The combo is raised before the score is computed, so the first goal in a row already
        // scores with a combo of 1.
        _currentCombo++;
        _currentLongAimCheckedCombo++;
        _neededComboForInscreaseBallLevel++;

        CheckSpecialBonus();

        var score = CalculateScore(ball, _currentCombo, isPerfect);
        AddScore(score);

        // Show score
        HoopScore.Instance.Show(score, isPerfect);

        CheckToIncreaseBallLevel();
        IncreaseTime(10f);
    }


    private void OnGameStart()
    {
        // Reset leaves the level at 0, so IncreaseLevel below starts the game at level 1 and sets
        // the first dot count.
        Reset();

        _bestScore = DataUtil.GetBestScore(Info.modeType);

        IncreaseLevel();
        InitTime(Info.beginTime);
        SpawnBall();
    }

    private void Reset()
    {
        _currentCombo = 0;
        _currentLevel = 0;
        _currentScore = 0;
        _currentLongAimCheckedCombo = 0;
        _neededComboForInscreaseBallLevel = 0;
        _neededBallToIncreaseLevel = 0;
    }

    private void GameEnd()
    {
        // Prevent calling end game 2
        if(GameManager.Instance.IsGameEnd())
        {
            return;
        }

        BallManager.Instance.DeleteAllBalls();

        Action gameEnd = () =>
        {
            GameManager.Instance.GameEnd();
            AdManager.Instance.ShowAdfull(() =>
            {
                // Show end game popup
                PopupManager.Instance.ShowEndGame(_bestScore, _currentScore);
            });
        };

        Action requetLives = () =>
         {
             AdManager.Instance.RequestRewardVideo(() =>
             {
                 // reward lives when watch video complete;
                 GameEventBroadcaster.Instance.OnGameResume();
                 // The countdown had reached 0, so this restarts it from 10, which shows as 11.
                 IncreaseTime(10);
                 SpawnBall();
             }, () =>
             {
                 PopupManager.Instance.ShowMessage("Can not watch video ads!", "OK");
                 gameEnd();
             });
         };

        // Without internet the game ends at once and no continue is offered.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameEnd();
            return;
        }
   

        if (Info.continuesTimes > 0)
        {
            // Each continue offer uses up one of Info.continuesTimes, whichever button the player
            // chooses.
            Info.continuesTimes--;
            PopupManager.Instance.ShowContinues(() =>
            {
                gameEnd();
            }, () =>
            {
                requetLives();
            }, ContinuesRewardType.TIME);
        }
        else
        {
            Debug.Log("TimeMode: game end no more continues times");
            gameEnd();
        }
    }

    public void OnMissShot()
    {
        _currentCombo = 0;
        _neededComboForInscreaseBallLevel = 0;
        _currentLongAimCheckedCombo = 0;
    }


    public void SpawnBall()
    {
        if (IsAbleToSpawnBall())
        {
            BallManager.Instance.SpawnBall();
        }
    }

    public bool IsAbleToSpawnBall()
    {
        if (GameManager.Instance.IsGameEnd())
        {
            return false;
        }

        if (_currentTime <= 0)
        {
            return false;
        }

        return true;
    }

    private int CalculateScore(BallController ball, int currentCombo, bool isPerfect)
    {
        int score = 0;

        // Example: a distance of 7.8 (cast to 7), a combo of 3 and ball level 1 give 10 + 7 + 3 ×
        // 2 = 23, which doubles to 46 when the shot is perfect.
        score = (10 + (int)ball.GetOriginalDistance() + currentCombo * (BallManager.Instance.GetLevel() + 1)) * (isPerfect ? 2 : 1);
        return score;
    }

    public int GetCurrentScore()
    {
        return _currentScore;
    }

    public void AddScore(int score)
    {
        _currentScore += score;
        GameEventBroadcaster.Instance.OnChangeScore(_currentScore, score);
        SetBestScore(_currentScore, Info.modeType);
    }

    public void SetBestScore(int currentScore, GameModeType type)
    {
        if (currentScore > _bestScore)
        {
            _bestScore = currentScore;

           // The best score is stored each time it is beaten, not only at the end of the game.
           DataUtil.SetBestScore(_bestScore, type);
        }
    }

    private void CheckToIncreaseLevel()
    {
        // At level 1 the 13th shot (more than 12) raises the level, and at level 2 it takes 15
        // shots.
        if (_neededBallToIncreaseLevel > _currentLevel * 2 + 10)
        {
            IncreaseLevel();
            _neededBallToIncreaseLevel = 0;
        }
    }

    private void CheckToIncreaseBallLevel()
    {
        // With ball level 0 this takes 10 goals in a row, and with level 3 it takes 7. From level
        // 10 up, every goal qualifies.
        if (_neededComboForInscreaseBallLevel >= 10 - BallManager.Instance.GetLevel())
        {
            Debug.Log("TimeMode : CheckToIncreaseBallLevel");
            _neededComboForInscreaseBallLevel = 0;
            BallManager.Instance.IncreaseLevel();
        }
    }

    public void IncreaseLevel()
    {
        _currentLevel++;
        Debug.Log("ArcadeMode : Increase level :" + _currentLevel);

        // Each level removes two dots, never going below 2. With numberOfDots set to 10, level 1
        // gives 8, and level 4 and higher give 2.
        var maxNumber = Mathf.Clamp(Info.numberOfDots - (_currentLevel * 2), 2, Info.numberOfDots);
        BallManager.Instance.SetNumberOfDots(maxNumber);
    }

    private void InitTime(float time)
    {
        _currentTime = time;
        StartCountDown();
    }

    private void IncreaseTime(float amount)
    {
        // The time is capped at beginTime. With beginTime 60 and 55 s left, a goal leaves 60, not
        // 65.
        _currentTime = Mathf.Clamp(_currentTime + amount, 0, Info.beginTime);
        StartCountDown();
    }

    private void StartCountDown()
    {
        if (_currentTime <= 0)
        {
            return;
        }

        if (GameManager.Instance.IsGameEnd())
        {
            return;
        }

        // The countdown starts one unit above the value the caller set, so 60 becomes a 61 s
        // countdown.
        _currentTime++;
        GameEventBroadcaster.Instance.OnChangeTime(_currentTime);

        // Init Tween
        if (_countdownTween != null)
        {
            // Only one countdown runs at a time; the old tween is killed before a new one replaces
            // it.
            _countdownTween.Kill();
        }

        // The tween runs linearly from the time left down to 0 over that many seconds, so the time
        // drops by one per second. It keeps _currentTime up to date for IsAbleToSpawnBall, and
        // reaching 0 calls GameEnd.
        _countdownTween =
        DOVirtual.Float(_currentTime, 0, _currentTime,
                    (f) => _currentTime = f).SetEase(Ease.Linear)
                    .OnComplete(() =>
                     {
                         Debug.Log("TimeMode : On time out");

                         GameEnd();
                     });
    }

    private void CheckSpecialBonus()
    {
        CheckForLongAim();
    }

    private void CheckForLongAim()
    {
        // Every fifth goal in a row grants the long aim bonus and restarts the count.
        if (_currentLongAimCheckedCombo >= 5)
        {
            Debug.Log("ArcadeMode: OnAcive Long aim bonus");
            _currentLongAimCheckedCombo = 0;
            BallManager.Instance.SetLongAim();

            GameEventBroadcaster.Instance.OnGetBonus(BonusType.AIM_LONG);
        }
    }

    private void CheckForBigHoop()
    {
    }
}
