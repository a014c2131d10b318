using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 飘字: the text grows from its start rotation to its scale, then rises by the shift and is gone.
/// </summary>
public class UIMidasTextEffect : MonoBehaviour
{
    public TextMesh Text;

    public void Show(string text, Color color, float duration, float duration2, Vector3 scale, Vector3 shift, Quaternion startRotation, EaseType ease)
    {
        Text.text = text;
        Text.color = color;
        transform.localScale = Vector3.zero;
        transform.localRotation = startRotation;
        HOTween.To(transform, duration, new TweenParms().Prop("localScale", scale).Prop("localRotation", Quaternion.identity).Ease(ease));
        HOTween.To(transform, duration2, new TweenParms().Prop("localPosition", transform.localPosition + shift).Delay(duration)
            .OnComplete(() => Destroy(gameObject)));
    }
}
