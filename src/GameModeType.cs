/// <summary>
/// Four game modes; ARCADE is 0, so it is this enum's default.
/// </summary>
public enum GameModeType
{
    ARCADE,
    DISTANCE,
    STAGE,
    TIME
}
