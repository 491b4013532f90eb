/// <summary>
/// Trigger kinds; ETT_Count equals 8, the number of entries before it.
/// </summary>
public enum TriggerType
{
    ETT_None = 0,
    ETT_Bonus,
    ETT_Malus,
    ETT_Combo,
    ETT_Obstacle,
    ETT_AreaObstacle,
    ETT_Jump,
    ETT_EndingLine,
    ETT_Count
}
