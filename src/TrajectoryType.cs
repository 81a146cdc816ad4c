/// <summary>
/// Two trajectory kinds; TrajectoryScript draws its dots gold for LONG and white for NORMAL.
/// </summary>
public enum TrajectoryType
{
    NORMAL,
    LONG
}
