// A stand-in for the Unity engine: immediate-mode GUI calls are not drawn but recorded, a call a
// line, with what was drawn and where on screen, for the host to print and the tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public class Call
        {
            public string What; // "label", "texture" or "box"
            public string Text; // the label's text or the texture's name
            public Rect Rect;   // on screen, group offsets added
        }

        public static readonly List<Call> Calls = new List<Call>();
        private static readonly Stack<Vector2> Groups = new Stack<Vector2>();

        public static Color color = Color.white;
        public static Matrix4x4 matrix;

        // The host calls this before each frame's OnGUI.
        public static void BeginFrame()
        {
            Calls.Clear();
            Groups.Clear();
            color = Color.white;
            matrix = new Matrix4x4();
        }

        private static void Record(string what, string text, Rect rect)
        {
            foreach (Vector2 offset in Groups)
            {
                rect.x += offset.x;
                rect.y += offset.y;
            }
            rect.x += matrix.translation.x;
            rect.y += matrix.translation.y;
            Calls.Add(new Call { What = what, Text = text, Rect = rect });
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Record("texture", image != null ? image.name : "null", position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label", text, position);
        }

        public static void Box(Rect position, string text)
        {
            Record("box", text, position);
        }

        public static void BeginGroup(Rect position)
        {
            Groups.Push(new Vector2(position.x, position.y));
        }

        public static void EndGroup()
        {
            Groups.Pop();
        }
    }
}
