using UnityEngine;

/// <summary>
/// Popups register with BackKeyManager while enabled, so the back key reaches the upper one through
/// OnBackKeyDown.
/// </summary>
public class BasePopup : MonoBehaviour {

    /// <summary>
    /// awake when enable
    /// </summary>
    protected virtual void OnEnable()
    {
        BackKeyManager.Instance.SetLayer(this);
    }

    /// <summary>
    /// awake when disable
    /// </summary>
    protected virtual void OnDisable()
    {
        BackKeyManager.Instance.CloseLayer(this);
    }

    public virtual void OnBackKeyDown()
    {
    }
}
