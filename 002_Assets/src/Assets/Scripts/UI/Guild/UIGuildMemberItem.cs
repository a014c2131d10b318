/*
 * Draws one guild member row: level and nick, a master label when the member is the guild's
 * master, the member's message and head. A click passes the row to the grid's click handler.
 */
using UnityEngine;

public class UIGuildMemberItem : UIGridItem
{
    public tk2dUIItem UIItem;

    public tk2dClippedSprite Head;

    public TextMesh Name;

    public TextMesh Post;

    public TextMesh Msg;

    void Awake()
    {
        UIItem.OnClick += OnItemClick;
    }

    void OnItemClick()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        // Expects ManageItemData; the member record is read from its _data field.
        proto.t_guild_member_one member = (data as ManageItemData)._data;
        Name.text = string.Format("Lv.{0}  {1}", member.level, member.nick);
        // Only the member whose id matches the stored guild's master_id gets the post label;
        // everyone else gets empty text.
        Post.text = member.player_id == MyGuildManage.Instance.MyGuildInfo.master_id ? MyLanguageManager.Instance.GetSysText("guild_member_master") : string.Empty;
        Msg.text = member.msg;
        Head.SetSprite(MyResourceManager.Instance.GetHeroHeadAtlas(), "" + member.icon);
    }
}
