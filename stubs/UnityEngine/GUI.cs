// Stand-in for Unity 4's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin) used by the
// project's OnGUI debug panels: nothing is drawn, buttons are never pressed, values pass through.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();

        public static bool enabled { get; set; } = true;

        public static bool changed { get; set; }
    }

    public static class GUILayout
    {
        /// <summary>
        /// The width is ignored and a blank option comes back; Unity returns an option that fixes
        /// the element's width.
        /// </summary>
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return value;
        }

        public static void Space(float pixels)
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public sealed class GUIStyle
    {
        public GUIStyle()
        {
        }

        /// <summary>
        /// Only fontSize is copied; Unity's copy constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
        }

        public int fontSize { get; set; }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle box { get; } = new GUIStyle();

        public GUIStyle label { get; } = new GUIStyle();
    }
}
