/*
 * One row of the hero picker: it shows a HeroInfo's head icon and "Lv.level name", and reports a
 * click on itself to its grid.
 */
using UnityEngine;

// UIConsumableHerolist的一项：英雄头像、等级和名字
public class UIConsumableHeroItem : UIGridItem
{
    public tk2dSprite Icon;
    public TextMesh Name;
    public tk2dUIItem UIItem;

    public HeroInfo Hero { get; private set; }

    void Awake()
    {
        UIItem.OnClick += delegate() { OnClick(this); };
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        Hero = data as HeroInfo;
        // The sprite is looked up in the hero head atlas by the config's icon value turned into a
        // string.
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), Hero.heroConfig.icon.ToString());
        Name.text = string.Format("Lv.{0} {1}", Hero.heroData.level, Hero.heroConfig.name);
    }
}
