/// <summary>
/// Two bonus kinds as enum values, with ADD_BALL first at value 0.
/// </summary>
public enum BonusType
{
    ADD_BALL,
    AIM_LONG
}
