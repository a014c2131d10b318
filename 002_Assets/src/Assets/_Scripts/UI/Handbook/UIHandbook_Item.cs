/*
 * Grid cell in the handbook list that shows either a hero or an equipment type, as chosen by
 * ItemType on the component. SetAction binds the matching handler, and DoSetData calls that
 * handler with each data item. Clicks are forwarded to the inherited OnClick.
 */
using UnityEngine;

public class UIHandbook_Item : UIGridItem
{
    public enum Type
    {
        Hero,
        Equips
    }

    public tk2dUIItem UIItem;
    public tk2dSprite Icon;
    public tk2dSprite Up;
    public tk2dSprite Down;
    public tk2dSprite Scroll;
    public Type ItemType;

    public UIGoodsItem IconItem;

    private System.Action<IGridDataHolder> _action;
    private GoodsTypeCollection _equipCollection;
    private HeroInfo _heroInfo;

    void Awake()
    {
        // Bound here in Awake, and bound again in DoSetData if data arrives before Awake has run.
        SetAction();
        UIItem.OnClick += OnUIItemClick;
    }

    public GoodsTypeCollection Collection
    {
        get { return _equipCollection; }
    }

    public HeroInfo Hero
    {
        get { return _heroInfo; }
    }

    private void OnUIItemClick()
    {
        if (OnClick != null)
            OnClick(this);
    }

    void SetAction()
    {
        switch (ItemType)
        {
            case Type.Equips:
                _action = SetEquipInfo;
                break;
            case Type.Hero:
                _action = SetHeroInfo;
                break;
        }
    }

    void SetHeroInfo(IGridDataHolder data)
    {
        _heroInfo = data as HeroInfo;
        if (_heroInfo == null)
        {
            return;
        }

        // Heroes without heroData are drawn at half alpha; the goods item is hidden because only
        // the head sprite is used.
        Icon.scale = new Vector3(0.8f, 0.8f, 1f);
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), _heroInfo.heroConfig.icon + string.Empty);
        SetColor((int) _heroInfo.heroConfig.color);
        IconItem.gameObject.SetActive(false);

        Icon.color = _heroInfo.heroData == null ? new Color(1f, 1f, 1f, 0.5f) : Color.white;
    }

    void SetEquipInfo(IGridDataHolder data)
    {
        _equipCollection = data as GoodsTypeCollection;

        if (_equipCollection == null)
        {
            return;
        }

        Icon.scale = Vector3.one;
        SetColor((int)_equipCollection.Config.color);

        // An owned type shows its first node through the full goods item. An unowned type falls
        // back to a half-alpha atlas sprite.
        if (_equipCollection.List.Count > 0)
        {
            Icon.gameObject.SetActive(false);
            IconItem.SetData(_equipCollection.List.First.Value);
            IconItem.gameObject.SetActive(true);
        }
        else
        {
            IconItem.gameObject.SetActive(false);
            Icon.gameObject.SetActive(true);
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _equipCollection.Config.icon);
            Icon.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        base.DoSetData(data);
        if (_action == null)
        {
            SetAction();
        }
        _action(data);
    }

    /// <summary>
    /// The frame sprites are picked by color id; for example, 3 gives handbook_bag_normal_3 and
    /// handbook_bag_down_3.
    /// </summary>
    void SetColor(int id)
    {
        Up.SetSprite(string.Format("handbook_bag_normal_{0}", id));
        Down.SetSprite(string.Format("handbook_bag_down_{0}", id));
    }
}
