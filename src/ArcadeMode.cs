/*
 * Runs an endless scoring mode that reacts to the game event broadcaster once AddHandler
 * subscribes it. Goals raise the combo, the score and the saved best score, and they feed counters
 * that trigger long-aim bonuses and ball level increases. A hidden ball that never scored resets
 * those counters and costs a life. Shot counts raise the mode level, which lowers the dot count
 * sent to BallManager. When lives reach zero, GameEnd may offer ad-funded continues before ending
 * the game. Excute must run before game start, because OnGameStart reads Info.
 */
using System;
using UnityEngine;

public class ArcadeMode : IGameMode
{
    private GameModeInfo Info;
    /// <summary>
    /// Reset sets this to 10, but OnGameStart then replaces it with Info.startLives through
    /// InitLives.
    /// </summary>
    private int _currentLives = 10;

    /// <summary>
    /// Counts shots since the last level increase, and is compared against _currentLevel * 2 + 10
    /// in CheckToIncreaseLevel.
    /// </summary>
    private int _neededBallToIncreaseLevel;
    private int _currentScore;
    private int _bestScore;
    private int _currentCombo;
    private int _currentLevel;
    /// <summary>
    /// Counts goals in a row toward the next ball level; cleared on a miss and after each ball
    /// level increase.
    /// </summary>
    private int _neededComboForInscreaseBallLevel;
    /// <summary>
    /// Counts goals in a row toward the long-aim bonus; cleared on a miss or when the bonus fires
    /// at five.
    /// </summary>
    private int _currentLongAimCheckedCombo;

    public void Excute(GameModeInfo info)
    {
        // Stores the info reference, and GameEnd later decrements continuesTimes on this same
        // object.
        this.Info = info;
    }

    public void AddHandler()
    {
        // These are static events, so RemoveHandler must run to stop this instance from receiving
        // them.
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
        _neededBallToIncreaseLevel++;

        // At level 1 the threshold is 1 * 2 + 10 = 12, so the level rises on the 13th shot and the
        // counter restarts at zero.
        CheckToIncreaseLevel();
    }

    private void OnHidedBall(BallController ball)
    {
        // A ball that disappears without having scored counts as a miss; balls that scored are
        // ignored here.
        if (ball.scoredNumber <= 0)
        {
            OnMissShot();
        }
    }

    private void OnGoal(BallController ball, bool isPerfect)
    {
        _currentCombo++;
        _currentLongAimCheckedCombo++;
        _neededComboForInscreaseBallLevel++;

        // The bonus check runs before scoring, so the fifth goal in a row grants long aim
        // immediately.
        CheckSpecialBonus();

        // With original distance 5.7, combo 3 and ball level 1, the score is 10 + 5 + 3 * 2 = 21,
        // or 42 for a perfect goal.
        int score = CalculateScore(ball, _currentCombo, isPerfect);
        AddScore(score);
        Singleton<HoopScore>.Instance.Show(score, isPerfect);
        SpawnBall();
        CheckToIncreaseBallLevel();

        // A perfect goal also broadcasts the add-ball bonus and grants one life; AddLives sets no
        // upper limit in this mode.
        if (isPerfect) {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnGetBonus(BonusType.ADD_BALL);
            AddLives(1);
        }
    }

    void OnGameStart()
    {
        // Reset comes first so all counters start at zero; IncreaseLevel then moves level 0 to 1
        // and sets the dot count before the first ball spawns.
        Reset();
        _bestScore = DataUtil.GetBestScore(Info.modeType);
        IncreaseLevel();
        InitLives(Info.startLives);
        SpawnBall();
    }

    void Reset()
    {
        _currentCombo = 0;
        _currentLevel = 0;
        _currentLives = 10;
        _currentScore = 0;
        _currentLongAimCheckedCombo = 0;
        _neededComboForInscreaseBallLevel = 0;
        _neededBallToIncreaseLevel = 0;
    }

    void GameEnd()
    {
        // gameEnd stops the game and shows a full-screen ad, then the end popup with the best and
        // current score.
        Action gameEnd = () => {
            SingletonDontDestroy<GameManager>.Instance.GameEnd();
            SingletonDontDestroy<AdManager>.Instance.ShowAdfull(()=> {
                SingletonDontDestroy<PopupManager>.Instance.ShowEndGame(_bestScore, _currentScore);
            });
        };
        // requetLives asks for a reward video. On success it resumes play with two more lives and
        // a new ball; on failure it shows a message and ends the game.
        Action requetLives = () => { 
            SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(()=> {
                SingletonDontDestroy<GameEventBroadcaster>.Instance.OnGameResume();
                AddLives(2);
                SpawnBall();
            }, () =>
            {
                SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Can not watch video ads!", "OK");
                gameEnd();
            });
        };
        // With no network the game ends at once and no continue is offered.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameEnd();
            return;
        }
        // Each offer uses up one continue whether or not the player accepts. The first
        // ShowContinues callback ends the game, and the second requests the reward video.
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
        // A miss clears all combo counters but not the shot counter used for the mode level.
        _currentCombo = 0;
        _neededComboForInscreaseBallLevel = 0;
        _currentLongAimCheckedCombo = 0;
        // DecreaseLives may call GameEnd, and SpawnBall then refuses because lives are zero.
        DecreaseLives(1);
        SpawnBall();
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
        if (_currentLives <= 0)
        {
            return false;
        }
        return true;
    }

    private int CalculateScore(BallController ball, int currentCombo, bool isPerfect)
    {
        int score = 0;
        score = (10 + (int)ball.GetOriginalDistance() + currentCombo * (Singleton<BallManager>.Instance.GetLevel() + 1)) * (isPerfect ? 2 : 1);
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
        // Each score change is checked against the best score, so a new record is saved as soon as
        // it is reached.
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

    private void CheckToIncreaseLevel()
    {
        if (_neededBallToIncreaseLevel > _currentLevel * 2 + 10)
        {
            IncreaseLevel();
            _neededBallToIncreaseLevel = 0;
        }
    }

    private void CheckToIncreaseBallLevel()
    {
        // The threshold grows with the ball level: seven goals in a row at ball level 0, nine at
        // level 2.
        if (_neededComboForInscreaseBallLevel >= 7 + Singleton<BallManager>.Instance.GetLevel())
        {
            Debug.Log("ArcadeMode : CheckToIncreaseBallLevel");
            _neededComboForInscreaseBallLevel = 0;
            Singleton<BallManager>.Instance.IncreaseLevel();
        }
    }

    public void IncreaseLevel()
    {
        _currentLevel++;
        Debug.Log("ArcadeMode : Increase level :" + _currentLevel);
        // With Info.numberOfDots of 10, level 1 gives 8 dots, level 3 gives 4, and level 4 onwards
        // stays at the minimum of 2.
        int desireDots = Mathf.Clamp(Info.numberOfDots - _currentLevel * 2, 2, Info.numberOfDots);
        Singleton<BallManager>.Instance.SetNumberOfDots(desireDots);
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
        // Lives are clamped to zero before GameEnd, so IsAbleToSpawnBall and later checks see no
        // lives left.
        if (_currentLives <= 0)
        {
            _currentLives = 0;
            GameEnd();
        }
    }

    public void AddLives(int amount = 1)
    {
        if (amount == 0) return;

        _currentLives += amount;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeLives(_currentLives, amount);
    }

    void CheckSpecialBonus()
    {
        CheckForLongAim();
    }

    void CheckForLongAim()
    {
        // Because a miss resets this counter, five goals in a row are needed.
        if (_currentLongAimCheckedCombo >= 5)
        {
            Debug.Log("ArcadeMode: OnAcive Long aim bonus");
            _currentLongAimCheckedCombo = 0;
            Singleton<BallManager>.Instance.SetLongAim();
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnGetBonus(BonusType.AIM_LONG);
        }
    }

    void CheckForBigHoop()
    {

    }
}
