/// <summary>
/// Direction of the scene-change fade.
/// </summary>
public enum FadeEffect
{
    FadeIn,
    FadeOut
}
