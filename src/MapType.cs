/// <summary>
/// The level's map, which picks the enemies' skin.
/// </summary>
public enum MapType
{
    Map1,
    Map2,
    Map3,
    Map4,
    Map5
}
