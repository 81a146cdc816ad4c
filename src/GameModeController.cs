/*
 * Owns the active game mode. SetConfiguration clones the given info, creates the mode class that
 * matches its modeType, passes it the clone and subscribes its handlers; OnDisable unsubscribes
 * them.
 */
using UnityEngine;

public class GameModeController : Singleton<GameModeController> {
    public IGameMode gameMode;

    public GameModeInfo Info
    {
        get; private set;
    }

    public void SetConfiguration(GameModeInfo info)
    {
        Info = info.Clone();
        SetGameMode(Info.modeType);
    }

    void SetGameMode(GameModeType type)
    {
        switch (type)
        {
            case GameModeType.ARCADE:
                gameMode = new ArcadeMode();
                break;
            case GameModeType.DISTANCE:
                gameMode = new DistanceMode();
                break;
            case GameModeType.STAGE:
                gameMode = new StageMode();
                break;
            case GameModeType.TIME:
                gameMode = new TimeMode();
                break;
        }
        if(gameMode != null)
        {
            // Excute must run before AddHandler so Info is set before any broadcast event reaches
            // the mode.
            gameMode.Excute(Info);
            gameMode.AddHandler();
        }
    }

    /// <summary>
    /// Without this, the static broadcaster events would keep calling the mode after this object is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        if(gameMode != null)
        {
            gameMode.RemoveHandler();
        }
    }
}
