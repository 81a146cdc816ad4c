// Stand-in for UnityEngine.UI: graphics that hold what they show, and the Button and Toggle that
// the host presses.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// These UI classes only hold their values, unlike Unity's, which draw, lay out and take
    /// pointer input.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
    }
}
