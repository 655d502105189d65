/// <summary>
/// Carries the requested main-menu event across a scene change.
/// </summary>
public static class ChangeScenesEvent
{
    public static EventChange eventchange;
}
