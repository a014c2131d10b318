/*
 * Shows the text, floats it 80 units up over one second from where it stands, then destroys its
 * object.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>飘字：显示一段文字，向上飘起后消失</summary>
public class UITextEffect : MonoBehaviour
{
    public TextMesh Text;

    public void Show(string text)
    {
        gameObject.SetActive(true);
        Text.text = text;
        HOTween.To(transform, 1f, new TweenParms().Prop("localPosition", transform.localPosition + new Vector3(0, 80, 0)).OnComplete(() => Destroy(gameObject)));
    }
}
