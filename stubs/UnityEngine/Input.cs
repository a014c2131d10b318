// Part of the stand-in for the Unity engine: input. There is no keyboard, mouse or touch screen;
// the text screen's `type` command fills Input.inputString for one frame or answers the
// on-screen keyboard (TouchScreenKeyboard) that a text field opened.
namespace UnityEngine
{
    public static class Input
    {
        // What was typed during this frame.
        public static string inputString { get; internal set; } = "";

        // No mouse: the corner, unless the host moves it (a drag).
        public static Vector3 mousePosition { get; set; }
    }

    public enum TouchScreenKeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress
    }

    public class TouchScreenKeyboard
    {
        // The keyboard opened last, which `type` answers.
        internal static TouchScreenKeyboard Current;

        public static bool hideInput { get; set; }

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; private set; }

        private TouchScreenKeyboard(string text)
        {
            this.text = text ?? "";
            active = true;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            Current = new TouchScreenKeyboard(text);
            return Current;
        }

        // The user typed the text and pressed Done.
        internal void Finish(string typed)
        {
            text = typed;
            done = true;
            active = false;
        }
    }
}
