/*
 * Renders one reward goods cell in a grid. DoSetData takes a GoodsNode and picks a frame prefix
 * and corner tag by goods type. It builds the frame sprite name from the item's color, draws the
 * icon from the hero-head or goods atlas, and shows a count only when it is above one. Clicks go
 * to the UIActivityGoodsList found among the parents, and ShowMask and HideMask toggle an optional
 * mask.
 */
using UnityEngine;

public class UIDayLoginGoodsItem : UIGridItem {
  public GameObject CornerMask;
  public tk2dSprite FragmentTag;
  public tk2dSprite Icon;
  public tk2dSprite Color;
  public tk2dTextMesh Count;
  public tk2dUIItem UIItem;
  public GameObject Mask;
  public tk2dSlicedSprite SelecdIcon;
  /// <summary>
  /// Null when the data is not a GoodsNode; exposed through GoodsData.
  /// </summary>
  private GoodsNode _goods;
  private string _colorPrefix;
  private GoodsTips _tips;

  public GoodsNode GoodsData {
    get { return _goods; }
  }

  void Awake() {
    if (UIItem != null) {
      //添加监听
      UIItem.OnClick += OnUIItemClick;
    }
  }

  void OnUIItemClick() {
    // Searches up the parent chain, so the item must sit under a UIActivityGoodsList.
    transform.GetComponentInParent<UIActivityGoodsList>().ClickItem(this);
  }

  protected override void DoSetData(IGridDataHolder data) {
    _goods = data as GoodsNode;
    // Data that is not a GoodsNode, or a goods with no config, returns early and leaves the
    // previous visuals in place.
    if (_goods == null) {
      return;
    }

    if (_goods.Config == null) {
      Debug.Log("物品配置不存在:" + _goods.TypeId);
      return;
    }

    if (_goods.Config.type == GoodsType.Fragments) {
      //碎片
      _colorPrefix = "fragment_frame_";
      if (FragmentTag != null) {
        FragmentTag.SetSprite("fragment_tag");
      }
      if (CornerMask != null) {
        CornerMask.gameObject.SetActive(true);
      }
    }
    else if (_goods.Config.type == GoodsType.SoulStones) {
      //武魂石
      if (FragmentTag != null) {
        FragmentTag.SetSprite("equip_soulstone_tag");
      }
      _colorPrefix = "fragment_frame_";
      if (CornerMask != null) {
        CornerMask.gameObject.SetActive(true);
      }
    }
    else if (_goods.Config.type == GoodsType.HeroCard) {
      //英雄卡
      _colorPrefix = "equip_frame_";

      if (CornerMask != null) {
        CornerMask.gameObject.SetActive(false);
      }
    }
    else {
      //其他
      _colorPrefix = "equip_frame_";

      if (CornerMask != null) {
        CornerMask.gameObject.SetActive(false);
      }
    }

    // The frame name is the prefix plus the numeric color, e.g. a fragment with color 3 uses
    // fragment_frame_3.
    Color.SetSprite(_colorPrefix + ((ushort)_goods.Config.color));

    if (_goods.Config.type == GoodsType.SoulStones) {
      //武魂石
      Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
      // Hero-head icons are drawn at 70% scale, and the last branch resets scale to one, so a
      // reused cell does not keep the shrunken scale.
      Icon.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }
    else if (_goods.Config.type == GoodsType.HeroCard) {
      //英雄 卡
      Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Config.icon);
      Icon.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }
    else {
      Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Config.icon);
      Icon.transform.localScale = Vector3.one;
    }

    //设置物品数量
    if (Count != null) {
      // A count of one or less hides the label.
      if (_goods.Number > 1) {
        Count.text = _goods.Number.ToString();
        Count.gameObject.SetActive(true);
      }
      else {
        Count.gameObject.SetActive(false);
      }
    }
  }

  /**
   * 显示遮罩
   */
  public void ShowMask() {
    if (Mask != null) {
      Mask.SetActive(true);
    }
  }

  /**
   * 隐藏遮罩
   */
  public void HideMask() {
    if (Mask != null) {
      Mask.SetActive(false);
    }
  }

}
