/*
 * Runs a stage-based mode: each stage gives ten balls to shoot, and misses cost lives. Shots use
 * up balls, goals add combo-based score, and perfect goals add a capped life. When the balls run
 * out and lives remain, NextStage rates the stage, saves stars and the highest stage, then shows
 * the done-stage panel, an ad and the next-stage banner before refilling balls. Losing all lives
 * leads to the same continue offer as the arcade mode. Excute must come before game start, because
 * it stores Info and announces the current stage.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class StageMode : IGameMode
{
    private GameModeInfo Info;
    /// <summary>
    /// Balls left in the current stage; refilled to 10 on reset, on a new stage, and after a
    /// continue if it had reached zero.
    /// </summary>
    private int _currentRemainBalls = 10;
    /// <summary>
    /// After start, lives change through AddLives, which caps them at Constant.MAX_LIVES, or
    /// through DecreaseLives.
    /// </summary>
    private int _currentLives = Constant.MAX_LIVES;

    private int _currentScore;
    private int _bestScore;
    private int _currentCombo;
    private int _currentLevel;
    /// <summary>
    /// Cached stage number, where zero means it has not yet been read from GameManager. Reset does
    /// not clear it.
    /// </summary>
    private int _currentStage;
    /// <summary>
    /// Goals made in the current stage; used to choose stars and bonus lives.
    /// </summary>
    private int _currentScoreInStage;
    private int _needComboForInscreaseBallLevel;

    public void Excute(GameModeInfo info)
    {
        this.Info = info;
        // GetCurrentStage fills _currentStage from GameManager on its first call.
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeStage(GetCurrentStage());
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
    }

    private void OnBallShooted(BallController ball)
    {
        // Every shot uses up a ball, whether or not it scores.
        DecreaseRemainBalls(1);
    }

    private void OnHidedBall(BallController ball)
    {
        if (ball.scoredNumber <= 0)
        {
            OnMissShot();
        }
    }

    private void OnGoal(BallController ball, bool isPerfect)
    {
        _currentScoreInStage++;
        _currentCombo++;
        _needComboForInscreaseBallLevel++;


        // The score equals the combo, doubled when perfect: a third goal in a row scores 3, or 6
        // if perfect.
        AddScore(CalculateScore( _currentCombo, isPerfect));
        // AddLives returns early on zero, so only perfect goals change lives.
        AddLives(isPerfect ? 1 : 0);
        // The stage check runs before SpawnBall. When no balls are left, SpawnBall refuses and
        // NextStage runs after a one-second delay.
        CheckGoToNextStage();
        // The hoop popup is passed the combo, not the points added.
        Singleton<HoopScore>.Instance.Show(_currentCombo, isPerfect);
        SpawnBall();
        CheckToIncreaseBallLevel();
    }

    void OnGameStart()
    {
        Reset();
        _bestScore = DataUtil.GetBestScore(Info.modeType);
        IncreaseLevel();
        // SpawnBall runs before InitLives, so it checks lives against Reset's Constant.MAX_LIVES
        // rather than Info.startLives.
        SpawnBall();
        InitLives(Info.startLives);
    }

    void Reset()
    {
        _currentCombo = 0;
        _currentLevel = 0;
        _currentRemainBalls = 10;
        _currentLives = Constant.MAX_LIVES;
        _currentScore = 0;
        _currentScoreInStage = 0;
        _needComboForInscreaseBallLevel = 0;
    }

    void GameEnd()
    {
        Action gameEnd = () => {
            SingletonDontDestroy<GameManager>.Instance.GameEnd();
            SingletonDontDestroy<AdManager>.Instance.ShowAdfull(()=> {
                SingletonDontDestroy<PopupManager>.Instance.ShowEndGame(_bestScore, _currentScore);
            });
        };
        Action requetLives = () => { 
            SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(()=> {
                SingletonDontDestroy<GameEventBroadcaster>.Instance.OnGameResume();
                AddLives(2);
                // Balls are refilled only if they had run out, and CheckGoToNextStage then decides
                // whether the stage ends.
                if(_currentRemainBalls == 0)
                {
                    _currentRemainBalls = 10;
                    SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeRemainBall(_currentRemainBalls);
                }
                CheckGoToNextStage();
                SpawnBall();
            }, () =>
            {
                SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Can not watch video ads!", "OK");
                gameEnd();
            });
        };
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameEnd();
            return;
        }
        // Each offer uses up one continue whether or not it is accepted; the second callback
        // requests the reward video.
        if(Info.continuesTimes > 0)
        {
            Info.continuesTimes--;
            SingletonDontDestroy<PopupManager>.Instance.ShowContinues(()=> {
                gameEnd();
            }, ()=> {
                requetLives();
            }, ContinuesRewardType.BALL);
        }
        else
        {
            Debug.Log("StageMode: game end no more continues times");
            gameEnd();
        }
    }

    public void OnMissShot()
    {
        _currentCombo = 0;
        _needComboForInscreaseBallLevel = 0;
        // Lives drop before the stage check, so a miss on the last ball advances the stage only
        // when lives remain.
        DecreaseLives(1);
        SpawnBall();
        CheckGoToNextStage();
    }

    public void SpawnBall()
    {
        if (IsAbleToSpawnBall())
        {
            Singleton<BallManager>.Instance.SpawnBall(-1);
        }
    }

    public bool IsAbleToSpawnBall()
    {
        if (SingletonDontDestroy<GameManager>.Instance.IsGameEnd())
        {
            return false;
        }
        if (_currentRemainBalls <= 0)
        {
            return false;
        }
        if (_currentLives <= 0)
        {
            return false;
        }
        return true;
    }

    private int CalculateScore(int currentCombo, bool isPerfect)
    {
        int score = 0;

        score = currentCombo * (isPerfect ? 2 : 1);
        
        return score;
    }

    public int GetCurrentScore()
    {
        return _currentScore;
    }

    public void AddScore(int score)
    {
        _currentScore += score;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeScore(_currentScore, score);
        SetBestScore(_currentScore, Info.modeType);
    }

    public void SetBestScore(int currentScore, GameModeType type)
    {
        if (currentScore > _bestScore)
        {
            _bestScore = currentScore;
            DataUtil.SetBestScore(_bestScore, type);
        }
    }

    private int GetCurrentStage()
    {
        if(_currentStage > 0)
        {
            return _currentStage;
        }
        else
        {
            return _currentStage = SingletonDontDestroy<GameManager>.Instance.GetCurrentStage();
        }
    }

    private void CheckGoToNextStage()
    {
        // There is no advance once the game has ended or while no lives remain; in that state the
        // GameEnd flow is in charge.
        if (SingletonDontDestroy<GameManager>.Instance.IsGameEnd())
        {
            return;
        }
        if(_currentLives <= 0)
        {
            return;
        }
        if (_currentRemainBalls <= 0)
        {
            // NextStage runs one second later through DOTween, not at once.
            DOVirtual.DelayedCall(1, () =>
            {
                NextStage();
            });
        }
    }

    public void IncreaseLevel()
    {
        _currentLevel++;
        Debug.Log("StageMode : Increase level :" + _currentLevel);
        int desireDots = Mathf.Clamp(Info.numberOfDots - _currentLevel * 2, 2, Info.numberOfDots);
        Singleton<BallManager>.Instance.SetNumberOfDots(desireDots);
    }

    private void CheckToIncreaseBallLevel()
    {
        if (_needComboForInscreaseBallLevel >= 7 + Singleton<BallManager>.Instance.GetLevel())
        {
            Debug.Log("StageMode: CheckToIncreaseBallLevel");
            _needComboForInscreaseBallLevel = 0;
            Singleton<BallManager>.Instance.IncreaseLevel();
        }
    }

    public void NextStage()
    { 

        // Each stage also raises the mode level, which lowers the dot count by two, down to a
        // minimum of 2.
        IncreaseLevel();
        int currentStage = GetCurrentStage();

        // Stars and bonus lives are read from _currentScoreInStage before the banner callback
        // clears it.
        int stars = GetStarsAfterStageDone();

        int bonusBalls = GetBonusLivesAfterStageDone();

        int oldStage = _currentStage;

        // Stars for a stage are saved only when they beat the stored count.
        if (stars > DataUtil.GetStarsOfLevel(_currentStage))
        {
            DataUtil.SetStarsForLevel(stars, _currentStage);
        }

        // _currentStage is incremented in place, and the value saved and shown is clamped to
        // 1..Constant.STAGE_MAX_NUMBER; the field itself is not clamped.
        int nextStage = Mathf.Clamp(_currentStage += 1, 1, Constant.STAGE_MAX_NUMBER) ;

        BasketUser.SetHighestStage(nextStage);

        SingletonDontDestroy<GameManager>.Instance.SetStage(nextStage);

        // Passes two callbacks to the banner. The first changes the background, refills the balls
        // and announces the stage; the second spawns a ball, adds the bonus lives and clears the
        // stage goal count.
        Action showNextStage = () => {
                Singleton<NextStageController>.Instance.SetStage(nextStage);
                Singleton<NextStageController>.Instance.Show(()=> {
                    Singleton<BackgroundController>.Instance.SetRandomBackground();
                    _currentRemainBalls = 10;
                    SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeRemainBall(_currentRemainBalls);
                    SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeStage(nextStage);
                }, ()=> {
                    SpawnBall();
                    AddLives(bonusBalls);
                    _currentScoreInStage = 0;
                });
            };

        // The done-stage panel gets a dismiss callback. When the panel hides, a full-screen ad
        // plays and then the next-stage banner appears.
        Singleton<UIDoneStage>.Instance.SetUp(oldStage, bonusBalls, stars, ()=> {
            SingletonDontDestroy<AdManager>.Instance.ShowAdfull(()=> {
                showNextStage();
            });
        });

        Singleton<UIDoneStage>.Instance.Show();
    }
    
    private int GetBonusLivesAfterStageDone()
    {
        int bonusBalls = 0;
        // 8 or more goals give 2 lives, 5 to 7 give 1, and fewer give none; GetStarsAfterStageDone
        // uses the same bounds for 3, 2 and 1 stars.
        if (_currentScoreInStage > 7)
        {
            bonusBalls = 2;
        }
        else if (_currentScoreInStage > 4)
        {
            bonusBalls = 1;
        }
        return bonusBalls;
    }

    private int GetStarsAfterStageDone()
    {
        if (_currentScoreInStage > 7)
        {
            return 3;
        }
        else if (_currentScoreInStage > 4)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    public int GetRemainBalls()
    {
        return _currentRemainBalls;
    }

    public void DecreaseRemainBalls(int amount = 1)
    {
        _currentRemainBalls -= amount;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeRemainBall(_currentRemainBalls);
        // Clamped to zero so the refill check against 0 after a continue matches.
        if (_currentRemainBalls <= 0)
        {
            _currentRemainBalls = 0;
        }
    }

    private void InitLives(int number)
    {
        _currentLives = number;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeLives(_currentLives, _currentLives);
    }

    public void DecreaseLives(int amount = 1)
    {
        _currentLives -= amount;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeLives(_currentLives, -amount);
        if (_currentLives <= 0)
        {
            _currentLives = 0;
            GameEnd();
        }
    }

    public void AddLives(int amount = 1)
    {
        if (amount == 0) return;

        // Lives stay within 0..Constant.MAX_LIVES, but the broadcast sends the requested amount
        // rather than the amount actually added.
        _currentLives = Mathf.Clamp(_currentLives + amount, 0, Constant.MAX_LIVES);
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeLives(_currentLives, amount);
    }
}
