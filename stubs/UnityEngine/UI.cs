// Stand-in for the Unity engine's uGUI: text, image, button and slider components (state only).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
