/// <summary>
/// The running character, which picks its power-up list.
/// </summary>
public enum TypePlayer
{
    Player1,
    Player2,
    Player3,
    Player4,
    Player5
}
