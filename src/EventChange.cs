/// <summary>
/// What the main menu does after a scene change.
/// </summary>
public enum EventChange
{
    None,
    Update,
    NextMap,
    MoveToMap
}
