/// <summary>
/// 停靠提示：挂在一个按钮上，按下时显示，松开时隐藏
/// </summary>
public class DockedTips : UISubBase
{
    /// <summary>
    /// Press shows the tip and release hides it. The tip starts hidden, so it stays out of sight
    /// until the first press.
    /// </summary>
    public void Register(tk2dUIItem item)
    {
        item.OnDownUIItem += OnItemDown;
        item.OnUp += Hide;
        Hide();
    }

    void OnItemDown(tk2dUIItem item)
    {
        Show();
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
