using UnityEngine;

/// <summary>A hero of the arena (a defender, HeroInfo, or a target's, HeroBaseData): head, name and level; an empty slot for null.</summary>
public class UIArenaHeroItem : UIGridItem
{
    public tk2dSprite Icon;
    public TextMesh Label;

    protected override void DoSetData(IGridDataHolder data)
    {
        HeroInfo info = data as HeroInfo;
        // A HeroInfo is turned into a HeroBaseData. Any other type, or null, gives an empty slot.
        HeroBaseData hero = info != null ? new HeroBaseData { config = info.heroConfig, level = info.heroData.level } : data as HeroBaseData;
        Icon.gameObject.SetActive(hero != null && hero.config != null);
        Label.text = hero == null ? "" : string.Format("{0} Lv.{1}", hero.config != null ? hero.config.name : "", hero.level);
        // The icon is set only when it is active, which means hero and config are both non-null.
        if (Icon.gameObject.activeSelf)
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + hero.config.icon);
    }
}
