// Stand-in for the Unity engine: TextEditor (the text-field helper the game copies to the clipboard
// with) and AndroidJavaClass (calls into Java). This standalone player is not Android: Java calls do
// nothing and return defaults; the clipboard is kept in memory for the process.
namespace UnityEngine
{
    public class TextEditor
    {
        internal static string clipboard = "";
        public GUIContent content = new GUIContent("");
        private bool focused;

        public void OnFocus() { focused = true; }

        public void Copy()
        {
            if (focused) clipboard = content.text;
        }
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }

        public T CallStatic<T>(string methodName, params object[] args) => default;
    }
}
