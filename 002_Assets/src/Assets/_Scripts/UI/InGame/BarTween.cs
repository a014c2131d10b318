/*
 * Sets a progress bar's value. SetW does it at once, while SetTween eases to it over Duration
 * seconds after Delay seconds.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 跟随条：SetW立即设定，SetTween稍后缓动到新值（血条、蓝条的残影）
/// </summary>
public class BarTween : MonoBehaviour
{
    public tk2dUIProgressBar Bar;
    public float Duration = 0.5f;
    public float Delay = 0.3f;

    public void SetW(float value)
    {
        // Any running tween on the bar is killed first, so an older tween cannot overwrite the new
        // value later.
        HOTween.Kill(Bar);
        Bar.Value = value;
    }

    public void SetTween(float value)
    {
        HOTween.Kill(Bar);
        HOTween.To(Bar, Duration, new TweenParms().Prop("Value", value).Delay(Delay));
    }
}
