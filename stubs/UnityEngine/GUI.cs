// Stand-in for the Unity engine's immediate-mode GUI: buttons answer the host's clicks, drawn labels are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static string click;
        static List<string> drawing = new List<string>();
        static List<string> drawn = new List<string>();

        public static GUISkin skin;
        public static Color backgroundColor = Color.white;
        public static Color color = Color.white;

        // Host side: a click on the button with this text or texture name in the next OnGUI pass,
        // the value the next HorizontalSlider returns, and what the last pass drew.
        public static void Click(string labelOrTextureName) { click = labelOrTextureName; }
        public static float? SliderValue;
        public static IReadOnlyList<string> Drawn { get { return drawn; } }

        internal static void BeginFrame() { drawing = new List<string>(); }

        internal static void EndFrame()
        {
            drawn = drawing;
            click = null;
        }

        public static void Label(Rect position, string text) { drawing.Add(text); }

        public static bool Button(Rect position, string text)
        {
            drawing.Add(text);
            if (click == null || click != text) return false;
            click = null;
            return true;
        }

        public static bool Button(Rect position, Texture image) { return Button(position, image != null ? image.name : ""); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (SliderValue.HasValue) value = SliderValue.Value;
            SliderValue = null;
            return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

        public static void EndScrollView() { }
    }
}
