// Stand-in for 2D Toolkit's tk2dTextMesh: a text label. It only keeps its text, which the text
// screen prints.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour, IScreenItem
{
    [SerializeField]
    private string _text = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public string ScreenText
    {
        get { return _text.Length > 0 ? "\"" + _text.Replace("\n", "\\n") + "\"" : ""; }
    }
}
