using UnityEngine;

/// <summary>
/// The shop's character carousel: content holds the buttons and moves sideways to show one.
/// </summary>
public class SliderMenu : MonoBehaviour
{
    public Transform content;
    public Transform[] buttons;

    /// <summary>
    /// Moves content so that the button at index sits at the carousel's centre.
    /// </summary>
    public void ScrollButtonIndex(int index)
    {
        Vector3 pos = content.localPosition;
        pos.x = -buttons[index].localPosition.x;
        content.localPosition = pos;
    }
}
