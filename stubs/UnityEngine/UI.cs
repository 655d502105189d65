// Stand-in for Unity's UI (UnityEngine.UI): Text, Image and Slider as plain records.
namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the drawn UI elements.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    /// <summary>
    /// A UI label.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// A UI image; fillAmount is kept in 0..1.
    /// </summary>
    public class Image : Graphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// A UI slider; value is kept in minValue..maxValue.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }
    }
}
