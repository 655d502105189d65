/// <summary>
/// The shop's characters, by panel index.
/// </summary>
public enum EnumPlayer
{
    RED = 0,
    BLACK,
    BLUE,
    GREEN,
    YELLOW
}
