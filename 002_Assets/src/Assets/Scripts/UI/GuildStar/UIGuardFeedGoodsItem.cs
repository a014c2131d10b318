/*
 * A grid cell for choosing how many of one item to feed the guard. Tapping the icon adds one, and
 * tapping the remove button subtracts one. Holding either button repeats the action from
 * FixedUpdate. Each change writes UsedCount on the shared UIBlacksmithUpgradeData, refreshes the
 * count label, tells UIGuardFeedGoodsList.Instance to update, and raises OnClick. DoSetData
 * chooses the frame prefix, tag, atlas and star/strengthen display from the goods type.
 */
using System.Linq;
using proto;
using UnityEngine;

public class UIGuardFeedGoodsItem : UIGridItem
{
    public GameObject CornerMask;
    public tk2dSprite FragmentTag;
    public tk2dSprite Icon;
    public tk2dSprite Color;
    public tk2dTextMesh Count;
    public tk2dUIItem UIItem;
    public tk2dUIItem ButtonUIItem;

    public UIStars Stars;
    public tk2dTextMesh Strengthen;

    private UIBlacksmithUpgradeData _goods;
    private string _colorPrefix;


    /// <summary>
    /// The button currently held down, or null once it is released.
    /// </summary>
    private tk2dUIItem _currentDownItem;
    /// <summary>
    /// Fixed steps left before the next repeated add or remove while a button is held.
    /// </summary>
    private int _updateCount;
    private Vector3 _mouseDown;
    private void Awake()
    {
        UIItem.OnDownUIItem += OnUIItemDown;
        UIItem.OnUp += OnUIItemUp;
        UIItem.OnClickUIItem += OnUIItemClick;
        ButtonUIItem.OnDownUIItem += OnUIItemDown;
        ButtonUIItem.OnUp += OnUIItemUp;
        ButtonUIItem.OnClickUIItem += OnUIItemClick;
    }

    /// <summary>
    /// Hold repeat: after the press, the first repeat fires on the 21st fixed step, because the
    /// counter starts at 20. Each later repeat fires every 7th step, because the counter is reset
    /// to 6.
    /// </summary>
    void FixedUpdate()
    {
        if (_currentDownItem != null)
        {
            if (_updateCount > 0)
            {
                --_updateCount;
            }
            else
            {
                _updateCount = 6;
                if (_currentDownItem == UIItem)
                {
                    OnGoodsClick();
                }
                else
                {
                    OnRemoveClick();
                }
            }
        }
    }

    private void OnUIItemDown(tk2dUIItem item)
    {
        _currentDownItem = item;
        _updateCount = 20;
        _mouseDown = Input.mousePosition;
    }

    private void OnUIItemUp()
    {
        _currentDownItem = null;

    }

    private void OnUIItemClick(tk2dUIItem uiitem)
    {
        // The icon path clears the held state after its single add. The remove path leaves that to
        // OnUIItemUp.
        if (uiitem == UIItem)
        {
            OnGoodsClick();
            _currentDownItem = null;
        }
        else
        {
            OnRemoveClick();
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _goods = data as UIBlacksmithUpgradeData;
        if (_goods == null)
        {
            return;
        }

        // Fragments and soul stones use the fragment frame and show the corner mask. All other
        // types use the equip frame and hide the mask, and FragmentTag is left as it was.
        if (_goods.Goods.Config.type == GoodsType.Fragments)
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
        else if (_goods.Goods.Config.type == GoodsType.SoulStones)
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
        else
        {
            _colorPrefix = "equip_frame_";

            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(false);
            }
        }

        // The frame sprite is the prefix plus the numeric color, for example "equip_frame_3".
        Color.SetSprite(_colorPrefix + (ushort)_goods.Goods.Config.color);
        if (_goods.Goods.Config.type == GoodsType.SoulStones)
        {
            // Soul stones take their icon from the hero head atlas, without the "Item" prefix, and
            // are scaled to 0.77. Each other branch resets the scale, so reused cells do not keep
            // the smaller size.
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Goods.Config.icon);
            Icon.transform.localScale = new Vector3(0.77f, 0.77f, 1f);
        }
        else
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Goods.Config.icon);
            Icon.transform.localScale = Vector3.one;
        }

        if (Stars != null)
        {
            // Stars are shown only for equipment with Star above 1, and Star − 1 stars are
            // displayed. For example, Star 3 shows 2 stars.
            Stars.gameObject.SetActive(_goods.Goods.Config.type == GoodsType.Equip && _goods.Goods.Star > 1);
            Stars.SetValueWithoutAnimation(_goods.Goods.Star - 1);
        }

        if (Strengthen != null)
        {
            Strengthen.text = _goods.Goods.Config.type == GoodsType.Equip ? "+" + _goods.Goods.Strengthen : string.Empty;
        }
        SetCount1();
    }

    public UIBlacksmithUpgradeData GoodsData
    {
        get
        {
            return _goods;
        }
    }

    /// <summary>
    /// Used on the initial fill. Unlike SetCount, it does not notify UIGuardFeedGoodsList, so
    /// loading the data does not report a change.
    /// </summary>
    private void SetCount1()
    {
        if (Count != null)
        {
            Count.text = _goods.UsedCount + "/" + _goods.Goods.Number;
            // The remove button is visible only while at least one item is chosen.
            ButtonUIItem.gameObject.SetActive(_goods.UsedCount > 0);
        }
    }

    private void SetCount()
    {
        if (Count != null)
        {
            Count.text = _goods.UsedCount + "/" + _goods.Goods.Number;
            ButtonUIItem.gameObject.SetActive(_goods.UsedCount > 0);
            if (UIGuardFeedGoodsList.Instance != null)
            {
                UIGuardFeedGoodsList.Instance.UpdateCount(_goods);
            }
        }
    }

    private void OnRemoveClick()
    {
        // Clamped at zero, so a held remove button stops at 0.
        _goods.UsedCount = Mathf.Max(0, _goods.UsedCount - 1);
        SetCount();
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    private void OnGoodsClick()
    {
        // Adds only when the list exists, the list allows more material, and the item gives guard
        // exp. The count is capped at the owned Number, so holding stops there.
        if (UIGuardFeedGoodsList.Instance != null && UIGuardFeedGoodsList.Instance.MaterialAddable
            && _goods.Goods.Config.guard_exp > 0)
        {
            _goods.UsedCount = Mathf.Min(_goods.Goods.Number, _goods.UsedCount + 1);
            SetCount();
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }
}
