/*
 * Runs a mode where a meter acts as both the score and the life count: it starts at
 * Info.beginDistance, each goal adds one and each miss removes one. The meter value, doubled, is
 * also passed to BallManager.SpawnBall, and no ball spawns once the meter reaches zero.
 * OnGameStart arrives through the broadcaster after AddHandler; it resets state, loads the best
 * score and sets a fixed dot count. Reaching zero ends the game directly, with no continue offer.
 */
using UnityEngine;

public class DistanceMode : IGameMode
{
    private GameModeInfo Info;
    private int _currentMeterScore;
    private int _bestScore;
    private int _currentCombo;

    public void Excute(GameModeInfo info)
    {
        this.Info = info;
    }

    public void AddHandler()
    {
        GameEventBroadcaster.OnGameStartBroadcast += OnGameStart;
        GameEventBroadcaster.OnBallHidedBroadcast += OnHidedBall;
        GameEventBroadcaster.OnBallGoalBroadcast += OnGoal;
    }

    public void RemoveHandler()
    {
        GameEventBroadcaster.OnGameStartBroadcast -= OnGameStart;
        GameEventBroadcaster.OnBallHidedBroadcast -= OnHidedBall;
        GameEventBroadcaster.OnBallGoalBroadcast -= OnGoal;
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
        _currentCombo++;

        int score = CalculateScore(ball, _currentCombo, isPerfect);
        // Each goal moves the meter by exactly one, whether or not it is perfect.
        IncreaseScoreMeter(1);
        SpawnBall();
    }
    
    void OnGameStart()
    {
        // Reset clears the combo and meter before InitMeter sets the starting distance, so the
        // first SpawnBall sees a positive meter only if beginDistance is above zero.
        Reset();
        _bestScore = DataUtil.GetBestScore(Info.modeType);
        InitMeter(Info.beginDistance);
        Singleton<BallManager>.Instance.SetNumberOfDots(Info.numberOfDots);
        SpawnBall();
    }

    void Reset()
    {
        _currentCombo = 0;
        _currentMeterScore = 0;
    }

    void GameEnd()
    {
        SingletonDontDestroy<GameManager>.Instance.GameEnd();
        SingletonDontDestroy<AdManager>.Instance.ShowAdfull(()=> {
            SingletonDontDestroy<PopupManager>.Instance.ShowEndGame(_bestScore, _currentMeterScore);
        });
    }

    public void OnMissShot()
    {
        _currentCombo = 0;
        // DecreaseMeter adds its argument, so -1 lowers the meter by one.
        DecreaseMeter(-1);
        SpawnBall();
    }

    public void SpawnBall()
    {
        if (IsAbleToSpawnBall())
        {
            // For example, a meter of 7 passes 14 to SpawnBall.
            Singleton<BallManager>.Instance.SpawnBall(_currentMeterScore * 2);
        }
    }

    public bool IsAbleToSpawnBall()
    {
        if (SingletonDontDestroy<GameManager>.Instance.IsGameEnd())
        {
            return false;
        }
        // A meter at zero or below blocks spawning, which matches the end condition in
        // DecreaseMeter.
        if (_currentMeterScore <= 0)
        {
            return false;
        }
        return true;
    }

    private int CalculateScore(BallController ball, int currentCombo, bool isPerfect)
    {
        int score = 0;

        score = 1 + (isPerfect ? 1 : 0);
        
        return score;
    }

    public int GetCurrentScore()
    {
        return _currentMeterScore;
    }

    private void InitMeter(int meter)
    {
        _currentMeterScore = meter;
        // The starting value is broadcast as both the total and the change.
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeMeter(_currentMeterScore, _currentMeterScore);
    }

    public void IncreaseScoreMeter(int amount = 1)
    {
        _currentMeterScore += amount;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeMeter(_currentMeterScore, amount);
        // A new highest meter is saved through DataUtil as soon as it is reached.
        SetBestMeterScore(_currentMeterScore, Info.modeType);
    }

    private void DecreaseMeter(int amount = -1)
    {
        _currentMeterScore += amount;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnChangeMeter(_currentMeterScore, amount);
        // The meter is not clamped here, and reaching zero goes straight to GameEnd.
        if (_currentMeterScore <= 0)
        {
            GameEnd();
        }
    }

    public void SetBestMeterScore(int currentScore, GameModeType type)
    {
        if (currentScore > _bestScore)
        {
            _bestScore = currentScore;
            DataUtil.SetBestScore(_bestScore, type);
        }
    }
}
