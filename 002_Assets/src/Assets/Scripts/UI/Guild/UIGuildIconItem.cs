/*
 * Grid item showing the guild icon sprite "guild_icon_" plus avatar_id; a click passes the item
 * itself to its OnClick handler, and null or other data leaves it unchanged.
 */
using UnityEngine;
using Misc.Core;

public class UIGuildIconItem : UIGridItem
{
    public tk2dUIItem UIItem;

    public tk2dSprite Icon;

    private UIGuildIconItemData _data;

    void Awake()
    {
        UIItem.OnClick += OnItemClick;
    }

    void OnItemClick()
    {
        if(OnClick!=null)
        {
            OnClick(this);
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as UIGuildIconItemData;
        if (_data == null)
        {
            return;
        }
        Icon.SetSprite("guild_icon_" + _data.avatar_id);
    }

    public UIGuildIconItemData Data
    {
        get { return _data; }
    }
}
