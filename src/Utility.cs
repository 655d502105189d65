/// <summary>
/// The current level's map, set by GenEnemyController.
/// </summary>
public static class Utility
{
    public static MapType maptype;
}
