// Stand-in for UnityEngine.UI (the Unity engine's UI): Text, Image, Button and ScrollRect hold their values; nothing is drawn or laid out.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    // Unity: Graphic (via MaskableGraphic) is the base of Text and Image.
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = System.Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    // onClick runs its listeners when invoked; the caller checks interactable (as Unity's pointer click does).
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
