/*
 * Grid cell for one hero skill: fills the icon, brief and name from the UISkillItem it receives,
 * and changes nothing when the data is of another type.
 */
using UnityEngine;

public class UIHandbook_HeroSkillItem : UIGridItem
{
    public TextMesh SkillName;
    public TextMesh SkillDesc;
    public tk2dSprite SkillIcon;

    private UISkillItem _data;

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as UISkillItem;
        if (_data == null)
        {
            return;
        }

        SkillIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(), "s" + _data.skill_config.config.icon);
        SkillDesc.text = StringUtil.WarpWord(_data.skill_config.config.brief, 24);
        SkillName.text = _data.skill_config.config.name;
    }
}
