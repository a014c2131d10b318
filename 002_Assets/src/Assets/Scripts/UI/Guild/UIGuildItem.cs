/*
 * Row in the guild list built from GuildListOneData, showing name, member count, wrapped notice
 * and icon; Join sends the guild id through the guild controller.
 */
using UnityEngine;

public class UIGuildItem : UIGridItem
{
    public tk2dClippedSprite HeadIcon;

    public TextMesh GuildName;

    public TextMesh GuildCount;

    public TextMesh GuildNotice;

    public tk2dUIItem JoinBtn;

    private GuildListOneData _data;

    private tk2dSlicedSprite slicedSprite;

    void Awake()
    {
        JoinBtn.OnClickUIItem += JoinBtn_OnClickUIItem;
    }

    void JoinBtn_OnClickUIItem(tk2dUIItem obj)
    {
        MyNetManager.Instance.guildController.joinGuild(_data.guild_List_One_data.guild_id);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        // The row is made active again whenever it receives data.
        gameObject.SetActive(true);
        _data = data as GuildListOneData;
        GuildName.text = string.Format(MyLanguageManager.Instance.GetSysText("guild_item_name"),_data.guild_List_One_data.guild_name);
        GuildCount.text = string.Format(MyLanguageManager.Instance.GetSysText("guild_info_count"),
            _data.guild_List_One_data.member_num, _data.guild_List_One_data.member_max);
        // The notice is formatted first, then wrapped at width 180 by BreakLine.
        GuildNotice.text = MyGuildManage.BreakLine(string.Format(MyLanguageManager.Instance.GetSysText("guild_item_notice"), _data.guild_List_One_data.notice), GuildNotice,180);
        HeadIcon.SetSprite("guild_icon_" + _data.guild_List_One_data.icon);
    }
}
