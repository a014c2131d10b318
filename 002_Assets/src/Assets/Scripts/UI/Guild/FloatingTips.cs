// 提示数据（标记接口）
public interface ITipData
{
}

/// <summary>
/// 浮动提示：放在界面上，由调用者显示、隐藏并设置数据
/// </summary>
public class FloatingTips : UISubBase
{
    /// <summary>
    /// Forwards to _SetData, which subclasses override to fill in their fields; the base does
    /// nothing with the data.
    /// </summary>
    public void SetData(ITipData data)
    {
        _SetData(data);
    }

    protected virtual void _SetData(ITipData data)
    {
    }

    protected override void _SetShow()
    {
        gameObject.SetActive(true);
    }

    protected override void _SetHide()
    {
        gameObject.SetActive(false);
    }
}
