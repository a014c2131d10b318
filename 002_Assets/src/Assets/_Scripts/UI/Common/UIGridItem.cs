/*
 * Gives grid items a common data entry point, where SetData and Reset forward to overridable hooks
 * that do nothing by default.
 */
using System;
using UnityEngine;

// 网格数据（标记接口）
public interface IGridDataHolder
{
}

/// <summary>
/// 网格项基类：GridLayout为每个数据实例化一个，子类在DoSetData里显示数据，点击时调用OnClick(this)
/// </summary>
public class UIGridItem : MonoBehaviour
{
    /// <summary>
    /// GridLayout assigns this rather than adding to it, so only one handler is held at a time.
    /// </summary>
    public Action<UIGridItem> OnClick;

    public int Index { get; set; }

    public object UserData { get; set; }

    public void SetData(IGridDataHolder data)
    {
        DoSetData(data);
    }

    public void Reset()
    {
        DoReset();
    }

    protected virtual void DoSetData(IGridDataHolder data)
    {
    }

    protected virtual void DoReset()
    {
    }
}
