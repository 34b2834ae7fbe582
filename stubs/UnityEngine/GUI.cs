// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIContent) and GUIText: it records what each pass draws and answers the host's clicks and typing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only four of Unity's nine text anchors are defined here.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter }

    public class GUIStyle
    {
        public string name = string.Empty;
        public int fontSize;
        public TextAnchor alignment;
        public Font font;
        public Vector2 contentOffset;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            fontSize = other.fontSize;
            alignment = other.alignment;
            font = other.font;
            contentOffset = other.contentOffset;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle textField = new GUIStyle { name = "textfield" };
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle window = new GUIStyle { name = "window" };
    }

    /// <summary>
    /// GUIContent has no members here, unlike Unity's, which holds a text, an image and a tooltip.
    /// </summary>
    public class GUIContent
    {
    }

    /// <summary>One control of an OnGUI pass.</summary>
    public class DrawnControl
    {
        public string Kind, Style, Text, Texture;
        public Rect Rect;

        /// <summary>Whether a click by this name reaches it: its style's name, or its text without its outer spaces.</summary>
        public bool Matches(string name) { return Style == name || (Text ?? string.Empty).Trim() == name.Trim(); }

        public override string ToString()
        {
            return Kind + " " + (Style == string.Empty ? "-" : Style) + " \"" + (Text ?? string.Empty).Replace("\n", "\\n") + "\""
                + (Texture != null ? " texture " + Texture : string.Empty) + " " + Rect;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public int fontSize;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static List<DrawnControl> pass = new List<DrawnControl>();
        static int clicksSeen, fieldsSeen;

        public static GUISkin skin = new GUISkin();

        internal static void BeginPass()
        {
            pass = new List<DrawnControl>();
            clicksSeen = fieldsSeen = 0;
        }

        internal static List<DrawnControl> EndPass(IEnumerable<GUIText> texts)
        {
            pass.AddRange(texts.Where(t => !string.IsNullOrEmpty(t.text)).Select(t => new DrawnControl { Kind = "GUIText", Style = t.name, Text = t.text }));
            return pass;
        }

        static DrawnControl Record(string kind, Rect rect, string text, Texture texture, GUIStyle style)
        {
            DrawnControl c = new DrawnControl
            {
                Kind = kind, Rect = rect, Text = text,
                Texture = texture == null ? null : texture.name,
                Style = style == null ? string.Empty : style.name
            };
            pass.Add(c);
            return c;
        }

        static bool Clicked(DrawnControl c)
        {
            if (Engine.clickName == null || !c.Matches(Engine.clickName))
                return false;
            if (clicksSeen++ != Engine.clickIndex)
                return false;
            Engine.clickName = null;
            return true;
        }

        public static void Label(Rect position, string text) { Label(position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }
        public static void Label(Rect position, Texture image) { Label(position, image, skin.label); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image, style); }

        public static void Box(Rect position, string text) { Record("Box", position, text, null, skin.box); }
        public static void Box(Rect position, Texture image) { Box(position, image, skin.box); }
        public static void Box(Rect position, Texture image, GUIStyle style) { Record("Box", position, null, image, style); }

        public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, null, style)); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(Record("Button", position, null, image, style)); }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Clicked(Record("Toggle", position, text, null, style)) ? !value : value;
        }

        /// <summary>Typed text goes into the n-th field of the pass, cut to maxLength.</summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            Record("TextField", position, text, null, skin.textField);
            if (Engine.typedText == null || ++fieldsSeen != Engine.typedField)
                return text;
            string typed = Engine.typedText;
            Engine.typedText = null;
            return typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, skin.window); }

        /// <summary>
        /// The window function runs at once and the rectangle comes back unchanged; Unity returns
        /// it moved when the window is dragged.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Record("Window", clientRect, text, null, style);
            func(id);
            return clientRect;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style)
        {
            Record("Window", clientRect, null, image, style);
            func(id);
            return clientRect;
        }

        /// <summary>
        /// The scroll position comes back as given and nothing inside is clipped, so no scrolling
        /// ever happens here, unlike Unity, where input moves the view.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Record("ScrollView", position, null, null, null);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }
}
