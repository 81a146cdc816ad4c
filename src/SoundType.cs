/// <summary>
/// Five sound kinds; SHOOT is 0, so it is this enum's default value.
/// </summary>
public enum SoundType
{
    SHOOT,
    PERFECT,
    BOUNCE,
    BACK_BOARD,
    REWARD
}
