/*
 * Records the pointer position when the tk2d item is pressed and, on release, raises OnSwipe with
 * the screen-space offset from press to release, its z always zero.
 */
using System;
using UnityEngine;

/// <summary>
/// 滑动检测：按下到松开之间手指移动的距离
/// </summary>
public class UISwipeDetector : MonoBehaviour
{
    public tk2dUIItem UIItem;

    public event Action<Vector3> OnSwipe;

    private Vector3 _downPosition;

    void Awake()
    {
        UIItem.OnDownUIItem += OnDown;
        UIItem.OnUp += OnUp;
    }

    void OnDown(tk2dUIItem item)
    {
        _downPosition = Input.mousePosition;
    }

    void OnUp()
    {
        Vector3 position = Input.mousePosition;
        if (OnSwipe != null)
            OnSwipe(new Vector3(position.x - _downPosition.x, position.y - _downPosition.y, 0f));
    }
}
