/// <summary>
/// Two kinds of continue reward: BALL has value 0 and TIME has value 1.
/// </summary>
public enum ContinuesRewardType
{
    BALL,
    TIME
}
