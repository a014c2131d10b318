/*
 * Fills one hero cell on the victory screen with level, frame colour, icon, stars, an experience
 * bar and the experience gained. When the entry carries new_heroData, the gain is worked out from
 * the growth table across the levels gained. BattleSuccHeroData carries the config, the data
 * before the battle, and the optional data after it.
 */
using UnityEngine;

public class UIBattleSuccHeroItem : UIGridItem
{
    public tk2dUIItem UIItem;

    public tk2dSprite Icon;

    public tk2dSprite Color;

    public TextMesh Level;

    public UIStars Stars;

    public tk2dUIProgressBar ProgressBar;

    public TextMesh ExpChange;

    private BattleSuccHeroData _Info;

    private void Awake()
    {
        UIItem.OnClick += _OnListHeroClick;
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _Info = data as BattleSuccHeroData;
        if (_Info == null)
        {
            return;
        }
        Level.text = _Info.heroData.level.ToString();
        Color.SetSprite("hero_icon_frame_"+(int)_Info.heroConfig.color);
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(),""+ _Info.heroConfig.id);
        Stars.MaxValue = _Info.heroData.star;
        Stars.SetValueWithoutAnimation(_Info.heroData.star);

        // The bar uses the data after the battle when there is any, and otherwise the data before
        // it.
        var h = _Info.new_heroData ?? _Info.heroData;
        ProgressBar.Value = (float)h.exp / (float)h.exp_max;

        var expChange = 0;
        if (_Info.new_heroData != null)
        {
            HeroGrowthConfig conf = null;
            // The exp value of each level crossed is added, then new exp is added and old exp
            // subtracted. For example, level 5 with 40 exp to level 6 with 10 exp, where level 5
            // needs 100, gives 70.
            for (int i = _Info.heroData.level; i < _Info.new_heroData.level; i++)
            {
                conf = mySingleton<MyHeroManager>.Instance.GetGrowthConfig(_Info.heroConfig.color, i);
                expChange += conf.exp;
            }
            expChange  += _Info.new_heroData.exp;
            expChange -= _Info.heroData.exp;
        }
        // The gain reads "Exp +0" when there is no data from after the battle.
        ExpChange.text = string.Format("Exp +{0}", expChange);
    }

    private void _OnListHeroClick()
    {

    }

    public BattleSuccHeroData HeroInfo
    {
        get { return _Info; }
    }

    public void Show()
    {

    }

    public void Hide()
    {

    }
}

public class BattleSuccHeroData : IGridDataHolder
{
    public HeroConfig heroConfig;

    public proto.p_hero heroData;

    public proto.p_hero new_heroData;
}
