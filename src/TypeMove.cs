/// <summary>
/// BossAI1's movement phases.
/// </summary>
public enum TypeMove
{
    MovePosXPlayer,
    MoveRandom,
    FlyDown
}
