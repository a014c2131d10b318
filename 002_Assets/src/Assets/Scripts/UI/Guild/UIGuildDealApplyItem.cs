/*
 * Grid row for one guild join application, showing the applicant's level, nick and head; it sends
 * the decision by player id, 0 to agree and 1 to refuse.
 */
using UnityEngine;

public class UIGuildDealApplyItem : UIGridItem
{
    public tk2dClippedSprite Head;

    public TextMesh Name;

    public tk2dUIItem AgreeBtn;

    public tk2dUIItem RefuseBtn;

    private GuildApplyData _data;

    void Awake()
    {
        AgreeBtn.OnClickUIItem += AgreeBtn_OnClickUIItem;
        RefuseBtn.OnClickUIItem += RefuseBtn_OnClickUIItem;
    }

    void RefuseBtn_OnClickUIItem(tk2dUIItem obj)
    {
        MyNetManager.Instance.guildController.dealApply(1, _data._data.player_id);
    }

    void AgreeBtn_OnClickUIItem(tk2dUIItem obj)
    {
        MyNetManager.Instance.guildController.dealApply(0, _data._data.player_id);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = (data as GuildApplyData);
        Name.text = string.Format("Lv.{0}  {1}", _data._data.level, _data._data.nick);
        // The head sprite is named by the icon number in the hero head atlas.
        Head.SetSprite(MyResourceManager.Instance.GetHeroHeadAtlas(), "" + _data._data.icon);
    }
}
