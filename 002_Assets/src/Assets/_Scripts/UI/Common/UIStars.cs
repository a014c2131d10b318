/*
 * Shows up to MaxValue stars from the Stars array, lit up to Value; SetValue also tweens each
 * newly lit star with HOTween.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 星级：显示MaxValue颗星，其中Value颗点亮
/// </summary>
public class UIStars : MonoBehaviour
{
    public tk2dSprite[] Stars;

    private int _maxValue = 5;
    private int _value;

    public int MaxValue
    {
        get { return _maxValue; }
        set
        {
            _maxValue = value;
            UpdateStars();
        }
    }

    public int Value
    {
        get { return _value; }
    }

    // 新点亮的星逐个弹出
    public void SetValue(int value)
    {
        int last = _value;
        SetValueWithoutAnimation(value);
        // Only gained stars animate, and lowering the value animates none; e.g. going from 2 to 4
        // pops stars 2 and 3, the second 0.1 seconds later.
        for (int i = last; i < _value && i < Stars.Length; ++i)
        {
            Transform star = Stars[i].transform;
            // Stops any running tween on the star before the scale restarts.
            HOTween.Kill(star);
            star.localScale = new Vector3(2f, 2f, 1f);
            HOTween.To(star, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Delay((i - last) * 0.1f).Ease(EaseType.EaseOutBack));
        }
    }

    public void SetValueWithoutAnimation(int value)
    {
        _value = value;
        UpdateStars();
    }

    void UpdateStars()
    {
        for (int i = 0; i < Stars.Length; ++i)
        {
            Stars[i].gameObject.SetActive(i < _maxValue);
            Stars[i].SetSprite(i < _value ? "star_on" : "star_off");
        }
    }
}
