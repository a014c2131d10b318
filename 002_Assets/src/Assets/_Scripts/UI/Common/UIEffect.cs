/*
 * Activates under a parent and counts time in Update until Duration times loop seconds have
 * passed, then ends once, through the callback or its own removal.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面特效：播放loop次（0为一直播放），每次Duration秒；播完调用回调，没有回调就销毁自己
/// </summary>
public class UIEffect : MonoBehaviour
{
    public float Duration = 1f;

    private int _loop;
    private float _time;
    private Action<UIEffect> _onComplete;

    public void Play(Transform parent, Vector3 localPosition)
    {
        Play(parent, localPosition, 1, null);
    }

    public void Play(Transform parent, Vector3 localPosition, int loop, Action<UIEffect> onComplete)
    {
        transform.parent = parent;
        transform.localPosition = localPosition;
        gameObject.SetActive(true);
        _loop = loop;
        _time = 0f;
        _onComplete = onComplete;
    }

    void Update()
    {
        // A loop of 0 or less means no end; Update also stops here after completion, since _loop
        // is zeroed.
        if (_loop <= 0)
            return;
        _time += Time.deltaTime;
        // A single check against total time, e.g. Duration 0.5 with loop 3 ends at 1.5 seconds.
        if (_time >= Duration * _loop)
        {
            _loop = 0;
            if (_onComplete != null)
                _onComplete(this);
            else
                Destroy();
        }
    }

    public void Destroy()
    {
        UIFactory.Instance.DestroyUI(gameObject);
    }
}
