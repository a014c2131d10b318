/*
 * Renders one backpack grid cell from a GoodsNode. DoSetData is reached through SetData, which the
 * popups in this document call. It chooses the frame, icon atlas, icon scale and corner badge from
 * the item's config type, then sets the count, stars and the equipment-only markers. Each optional
 * child widget is null-checked, but Color and Icon are used without a check. A click on UIItem is
 * passed to the inherited OnClick handler with this cell as its argument.
 */
using UnityEngine;

public class UIGoodsItem : UIGridItem 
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
    public tk2dTextMesh Strengthen;
	private GoodsNode _goods;
	private string _colorPrefix;

	void Awake()
	{
		// Subscribes only when a UIItem is wired in the inspector; a cell without one never
		// reports clicks.
		if (UIItem != null)
		{
			UIItem.OnClick += OnUIItemClick;
		}
	}

	private void OnUIItemClick()
	{
		// OnClick is inherited and may be unassigned, so the cell stays silent until a listener is
		// set.
		if (OnClick != null)
		{
			OnClick(this);
		}
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		// Data that is null or not a GoodsNode leaves the cell showing whatever it displayed
		// before.
		_goods = data as GoodsNode;
		if (_goods == null)
		{
			return;
		}
		// A node whose config is missing is logged by TypeId and left undrawn, because every step
		// below reads Config.
		if (_goods.Config == null)
		{
			Debug.Log("物品配置不存在:" + _goods.TypeId);
			return ;
		}
        // Fragments and soul stones share the fragment frame set and show the corner mask. Hero
        // cards and all other types use the equipment frame and hide the mask.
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
		// The color enum is cast to its number before concatenation, so equipment whose color
		// value is 3 gets the sprite name equip_frame_3.
		Color.SetSprite(_colorPrefix+(ushort)_goods.Config.color);
        // Soul stones and hero cards draw a hero portrait named by the bare icon number, at 0.7
        // scale. Everything else uses the goods atlas with an Item prefix at full scale; for
        // example, icon 1203 gives Item1203. The full-scale branch also undoes an earlier 0.7 when
        // a cell is reused.
        if (_goods.Config.type == GoodsType.SoulStones)
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(0.7f,0.7f,1f);
        }
		else if (_goods.Config.type == GoodsType.HeroCard)
		{
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(0.7f,0.7f,1f);
		}
        else
        {
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(1f,1f,1f);
        }

		if (Count != null)
		{
            // A stack of one hides the counter; only a Number of 2 or more is shown.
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
			// Stars are offset by one: Star 3 shows value 2, and a Star of 1 or lower hides the
			// row.
			Stars.SetValueWithoutAnimation(_goods.Star - 1);
            Stars.gameObject.SetActive(_goods.Star > 1);
		}

		if (Toggle != null)
		{
			// The toggle marker appears only for equipment whose HeroID is positive.
			if (_goods.Config.type == GoodsType.Equip)
			{
				Toggle.gameObject.SetActive(_goods.HeroID > 0);
			}
			else
			{
				Toggle.gameObject.SetActive(false);
			}
		}

        if (TrackPoint != null)
        {
            // Equipment is flagged as new by its instance Id. Fragments are flagged when the
            // compose config found by their TypeId exists and has a max_count above zero.
            if (_goods.Config.type == GoodsType.Equip)
            {
                TrackPoint.gameObject.SetActive(MyGoodsManager.Instance.IsNewEquip(_goods.Id));
            }
            else if (_goods.Config.type == GoodsType.Fragments)
            {
                ComposeConfig config = MyGoodsManager.Instance.GetComposeConfigByMaterialId(_goods.TypeId);
                TrackPoint.gameObject.SetActive(config != null && config.max_count > 0);
            }
            else
            {
                TrackPoint.gameObject.SetActive(false);
            }
        }

        if (Strengthen != null)
        {
            // Only equipment with a positive strengthen level shows the label; for example, 5
            // becomes +5. Otherwise the text is cleared and the label hidden.
            if (_goods.Config.type == GoodsType.Equip && _goods.Strengthen > 0)
            {
                Strengthen.text = "+" + _goods.Strengthen.ToString();
                Strengthen.gameObject.SetActive(true);
            }
            else
            {
                Strengthen.text = string.Empty;
                Strengthen.gameObject.SetActive(false);
            }
        }
	}

	public GoodsNode GoodsData
	{
		get { return _goods; }
	}

	private void OnGoodsClick()
	{
		if (OnClick != null)
		{
			OnClick(this);
			DoSetData(_goods);
		}
	}

}
