/*
 * Floating text that registers on Awake, remembers its start position and hides itself at the end
 * of each tween.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 飘字提示：显示一段文字，上浮后消失
/// </summary>
public class UITextTint : MonoBehaviour
{
    public TextMesh Text;
    public float Duration = 2f;

    private Vector3 _position;

    void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_TextTint = this;
        _position = transform.localPosition;
        gameObject.SetActive(false);
    }

    public void Show(string text)
    {
        // Killing the running tween first keeps an older OnComplete from hiding this new text
        // early.
        HOTween.Kill(transform);
        Text.text = text;
        transform.localPosition = _position;
        gameObject.SetActive(true);
        // Example: with Duration 2 it rises 100 units in 2 seconds, slowly at first.
        HOTween.To(transform, Duration, new TweenParms().Prop("localPosition", new Vector3(_position.x, _position.y + 100f, _position.z))
                                                .Ease(EaseType.EaseInQuad)
                                                .OnComplete(Hide));
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
