/*
 * Moves a UI panel with a tween and remembers its first local position as the origin. The origin
 * is captured once, by whichever comes first: Awake, Show, MoveTo or reading OriginPosition. Show
 * and Hide only toggle the object's active state.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 可移动的面板：记住初始位置（OriginPosition），MoveTo缓动到指定位置
/// </summary>
public class UIMoving : MonoBehaviour
{
    public float Duration = 0.3f;

    /// <summary>
    /// Set once the origin is taken, so later calls never overwrite it with a moved position.
    /// </summary>
    private bool _originSaved;
    private Vector3 _origin;

    public Vector3 OriginPosition
    {
        get
        {
            // Captures the origin here too, in case this is read before Awake has run, as on an
            // object that was never active.
            SaveOrigin();
            return _origin;
        }
    }

    public bool IsShow
    {
        get { return gameObject.activeSelf; }
    }

    void Awake()
    {
        SaveOrigin();
    }

    void SaveOrigin()
    {
        if (!_originSaved)
        {
            _origin = transform.localPosition;
            _originSaved = true;
        }
    }

    public void Show()
    {
        SaveOrigin();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void MoveTo(Vector3 position, Action onComplete = null)
    {
        SaveOrigin();
        // Stops any running tween on this transform, so a new move does not fight an earlier one.
        HOTween.Kill(transform);
        HOTween.To(transform, Duration, new TweenParms().Prop("localPosition", position).Ease(EaseType.EaseOutQuint)
                                                .OnComplete(delegate()
                                                {
                                                    if (onComplete != null)
                                                        onComplete();
                                                }));
    }
}
