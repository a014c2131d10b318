/*
 * Grid cell for one equipment piece on the equipment page, with buttons that open the blacksmith
 * for it. DoSetData shows either the piece's own icon, for hero-dedicated equipment, or the head
 * of the hero holding it, then writes the name and base properties. The three click handlers share
 * one pattern: open a new UI layer, show the blacksmith, select tab 0, 1 or 2, and pass the stored
 * node.
 */
using UnityEngine;

public class UIHandbook_OwnedItem : UIGridItem
{
    public tk2dSprite HeroFrame;
    public tk2dSprite HeroIcon;
    public tk2dSprite GoodsIcon;
    public tk2dSprite GoodsFrame;

    public TextMesh TextName;
    public TextMesh LabelStrengthen;
    public TextMesh LabelUpgrade;
    public TextMesh Property;

    public tk2dUIItem ButtonStrengthen;
    public tk2dUIItem ButtonUpgrade;
    public tk2dUIItem ButtonResolve;

    private GoodsNode _goods;

    private void Awake()
    {
        LabelStrengthen.text = mySingleton<MyLanguageManager>.Instance.GetSysText("heroes_equip_stren");
        LabelUpgrade.text = mySingleton<MyLanguageManager>.Instance.GetSysText("heroes_equip_upgrade");

        ButtonStrengthen.OnClick += OnStrengthenClick;
        ButtonUpgrade.OnClick += OnUpgradeClick;
        ButtonResolve.OnClick += ButtonResolve_OnClick;
    }

    /// <summary>
    /// Resolve opens tab 2, strengthen tab 0 and upgrade tab 1, matching the feature indices
    /// checked in DoSetData.
    /// </summary>
    private void ButtonResolve_OnClick()
    {
        if (_goods == null)
        {
            return;
        }

        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
        var script = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        script.SetTab(2);
        script.SetEquip(_goods);
    }

    void OnStrengthenClick()
    {
        if (_goods == null)
        {
            return;
        }

        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
        var script = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        script.SetTab(0);
        script.SetEquip(_goods);
    }

    void OnUpgradeClick()
    {
        if (_goods == null)
        {
            return;
        }

        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
        var script = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        script.SetTab(1);
        script.SetEquip(_goods);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _goods = data as GoodsNode;

        // Button visibility comes from the feature checks and is set before the null check, so it
        // applies even when the data is not a GoodsNode.
        ButtonStrengthen.gameObject.SetActive(mySingleton<MyFeatureManager>.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, 0));
        ButtonUpgrade.gameObject.SetActive(mySingleton<MyFeatureManager>.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, 1));
        ButtonResolve.gameObject.SetActive(mySingleton<MyFeatureManager>.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, 2));

        if (_goods == null)
        {
            return;
        }

        if (_goods.Config.hero_tid > 0)
        {
            GoodsIcon.gameObject.SetActive(true);
            HeroIcon.gameObject.SetActive(false);
            GoodsIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Config.icon);
            GoodsFrame.SetSprite("hero_icon_frame_" + (int)_goods.Config.color);
            // These read the visibility set just above, so a button stays shown only if its
            // feature is enabled and at least one piece is held. A Number of 0 also fades the
            // icon.
            ButtonStrengthen.gameObject.SetActive(ButtonStrengthen.gameObject.activeSelf && _goods.Number > 0);
            ButtonUpgrade.gameObject.SetActive(ButtonUpgrade.gameObject.activeSelf && _goods.Number > 0);
            ButtonResolve.gameObject.SetActive(ButtonResolve.gameObject.activeSelf && _goods.Number > 0);

            if (_goods.Number > 0)
            {
                GoodsIcon.color = Color.white;
            }
            else
            {
                GoodsIcon.color = new Color(1f, 1f, 1f, 0.5f);
            }
        }
        else
        {
            GoodsIcon.gameObject.SetActive(false);
            HeroIcon.gameObject.SetActive(true);

            // With a HeroID above 0, the cell shows LocateHero's head and color frame. Otherwise
            // the head is hidden again after the line above showed it.
            if (_goods.HeroID > 0)
            {
                HeroIcon.gameObject.SetActive(true);
                HeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), _goods.LocateHero.heroConfig.icon + string.Empty);
                HeroFrame.SetSprite("hero_icon_frame_" + (int)_goods.LocateHero.heroConfig.color);
            }
            else
            {
                HeroIcon.gameObject.SetActive(false);
            }
        }

        // A positive Strengthen is appended to the name, so Sword with 5 becomes Sword +5.
        TextName.text = _goods.Config.name + (_goods.Strengthen > 0 ? " +" + _goods.Strengthen : string.Empty);
        Property.text = GameUtility.GetBaseEquipPropDesc(_goods, "{0}+{1}");
    }
}
