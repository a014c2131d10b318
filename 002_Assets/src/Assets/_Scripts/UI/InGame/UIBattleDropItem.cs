/*
 * Grid cell for an item dropped on the battle screen. DoSetData draws the frame, icon, count and
 * stars from the GoodsNode and its config much as the backpack cell does, with portraits at 0.8
 * scale, then passes the config to a goods tip. GetTips creates the tip lazily, parents it to this
 * cell 38 units above its origin, and Awake registers it with UIItem. A click calls the inherited
 * OnClick with this cell, then redraws the cell from the stored node.
 */
using UnityEngine;

public class UIBattleDropItem : UIGridItem 
{
    public GameObject CornerMask;
	public tk2dSprite FragmentTag;
	public tk2dSprite Icon; //装备Icon
	public tk2dSprite Color; // 装备底色
    public tk2dTextMesh Count; //数量
	public tk2dUIItem UIItem;
	public UIStars Stars;
	public tk2dSprite Toggle; // 装备开关
    public tk2dSprite TrackPoint;
	private GoodsNode _goods;
	private string _colorPrefix;




    /// <summary>
    /// Created on first use by GetTips and reused after that.
    /// </summary>
    private GoodsTips _tips;

	void Awake()
	{
		if (UIItem != null)
		{
			UIItem.OnClick += OnGoodsClick;
            GetTips().Register(UIItem);
		}
	}

    private GoodsTips GetTips()
    {
        // Lazy creation means Awake and DoSetData share one tip, whichever of them runs first.
        if (_tips == null)
        {
            _tips = UIFactory.Instance.CreateTipInstance<GoodsTips>(TipsType.tip_Goods);
            _tips.transform.parent = transform;
            _tips.transform.localPosition = new Vector3(0, 38);
        }
        return _tips;
    }

	protected override void DoSetData(IGridDataHolder data)
	{
		_goods = data as GoodsNode;
		if (_goods == null)
		{
			return;
		}
		// Nodes without a config are logged by TypeId and skipped, leaving the cell and its tip
		// unchanged.
		if (_goods.Config == null)
		{
			Debug.Log("物品配置不存在:" + _goods.TypeId);
			return ;
		}
        if (_goods.Config.type == GoodsType.Fragments)
        {
            _colorPrefix = "fragment_frame_";

            if (FragmentTag != null)
            {
                FragmentTag.SetSprite("fragment_tag");
            }

            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(true);
            }
        }
        else if (_goods.Config.type == GoodsType.SoulStones)
        {
            if (FragmentTag != null)
            {
                FragmentTag.SetSprite("equip_soulstone_tag");
            }

            _colorPrefix = "fragment_frame_";

            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(true);
            }
        }
		else if (_goods.Config.type == GoodsType.HeroCard)
		{
			// 主角卡片
			_colorPrefix = "equip_frame_";
			
			if (CornerMask != null)
	        {
	            CornerMask.gameObject.SetActive(false);
	        }
		}
		else
		{
			_colorPrefix = "equip_frame_";
			if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(false);
            }
		}
		// Fragments and soul stones use the fragment frames. The enum value is appended as a
		// number; for example, value 2 gives fragment_frame_2.
		Color.SetSprite(_colorPrefix+(ushort)_goods.Config.color);
        if (_goods.Config.type == GoodsType.SoulStones)
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(0.8f,0.8f,1f);
        }
		else if (_goods.Config.type == GoodsType.HeroCard)
		{
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(0.8f,0.8f,1f);
		}
        else
        {
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(1f,1f,1f);
        }

		if (Count != null)
		{
            if (_goods.Number > 1)
            {
                Count.text = _goods.Number.ToString();
                Count.gameObject.SetActive(true);
            }
            else
            {
                Count.gameObject.SetActive(false);
            }
		}

		if (Stars != null)
		{
			// Star 1 hides the stars; Star 4 shows value 3.
			Stars.SetValueWithoutAnimation(_goods.Star - 1);
            Stars.gameObject.SetActive(_goods.Star > 1);
		}

        GetTips().SetData(_goods.Config);
	}

	public GoodsNode GoodsData
	{
		get { return _goods; }
	}


	private void OnGoodsClick()
	{
		// The redraw after the callback runs only when a listener exists, so a click with no
		// listener changes nothing.
		if (OnClick != null)
		{
			OnClick(this);
			DoSetData(_goods);
		}
	}

}
