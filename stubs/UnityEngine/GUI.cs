// Stand-in for Unity's immediate-mode GUI: nothing is drawn; a button returns true in the frame after the host's EngineLoop.Click(text).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public class GUI
    {
        public static bool Button(Rect position, string text) => EngineLoop.Clicked(text);
    }

    public sealed class GUILayoutOption { }

    public class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => EngineLoop.Clicked(text);
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
    }
}
