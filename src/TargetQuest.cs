/// <summary>
/// What a quest counts: coins, finishing the level, or touching enemies and boss weapons.
/// </summary>
public enum TargetQuest
{
    Coin,
    _completeLevel,
    Enemy,
    BossWeapon
}
