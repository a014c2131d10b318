/*
 * Counts down from a whole number of seconds each frame and writes the remainder through Format.
 * When it reaches zero it shows zero, stops, and calls the end callback once with the stored
 * param.
 */
using System;
using UnityEngine;

/// <summary>
/// 倒计时：按Format（{0}时{1}分{2}秒）显示剩余时间，到0时调用回调并传回param
/// </summary>
public class UITimerCounter : MonoBehaviour
{
    public TextMesh NativeTextMesh;
    public string Format = "{0:D2}:{1:D2}:{2:D2}";

    private float _remain;
    private bool _counting;
    private object _param;
    private Action<object> _onEnd;

    public void StartCountDown(int seconds, object param = null, Action<object> onEnd = null)
    {
        _remain = seconds;
        _param = param;
        _onEnd = onEnd;
        _counting = true;
        UpdateText();
    }

    void Update()
    {
        if (!_counting)
            return;
        _remain -= Time.deltaTime;
        if (_remain <= 0f)
        {
            // Clamps the overshoot so the final text reads zero rather than a negative value.
            _remain = 0f;
            _counting = false;
            UpdateText();
            if (_onEnd != null)
                _onEnd(_param);
            return;
        }
        UpdateText();
    }

    void UpdateText()
    {
        // Rounds up, so 0.2 seconds left still shows one second; 3725.4 becomes 3726, which
        // formats as 1, 2 and 6 (01:02:06).
        int seconds = (int)Math.Ceiling(_remain);
        NativeTextMesh.text = string.Format(Format, seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
