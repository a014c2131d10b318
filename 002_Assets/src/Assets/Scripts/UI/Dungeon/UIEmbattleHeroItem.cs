using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 布阵英雄: a hero of team selection (head, frame, level, stars), marked when it is in the team (the grid's user data).
/// </summary>
public class UIEmbattleHeroItem : UIGridItem
{
    public tk2dUIItem UIItem;
    public tk2dSprite Icon;
    public tk2dSprite Color;
    public TextMesh Level;
    public UIStars Stars;
    public GameObject Selected;

    public HeroInfo Hero { get; private set; }

    void Awake()
    {
        UIItem.OnClick += OnItemClick;
    }

    /// <summary>
    /// Forwards the click to the grid's handler only when one is set.
    /// </summary>
    void OnItemClick()
    {
        if (OnClick != null)
            OnClick(this);
    }

    /// <summary>
    /// Data must be a HeroInfo with heroData and heroConfig; UserData must be the team's id list,
    /// which decides the mark.
    /// </summary>
    protected override void DoSetData(IGridDataHolder data)
    {
        Hero = data as HeroInfo;
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + Hero.heroConfig.icon);
        Color.SetSprite("hero_icon_frame_" + (int)Hero.heroConfig.color);
        Level.text = Hero.heroData.level.ToString();
        // Max equals the star count, and no animation runs on a redraw.
        Stars.MaxValue = Hero.heroData.star;
        Stars.SetValueWithoutAnimation(Hero.heroData.star);
        Selected.SetActive((UserData as List<int>).Contains(Hero.id));
    }
}
