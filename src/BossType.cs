/// <summary>
/// Which boss a BossController drives.
/// </summary>
public enum BossType
{
    Boss1,
    BossDaiBang,
    Boss2,
    BossGauTruc,
    Boss4
}
