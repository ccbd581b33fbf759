// Stand-in for Unity's engine: the UI components (UnityEngine.UI). Nothing is drawn; the state
// (texts, sprites, colours, interactable) is kept for the scripts, host/ and tests.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public sealed class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public sealed class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public sealed class Text : MaskableGraphic
    {
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
    }

    public sealed class Button : Selectable
    {
    }

    public sealed class Slider : Selectable
    {
    }
}
