/// <summary>
/// Grid cell for one upgrade material. It shows the goods' frame, icon, stars, strengthen level and
/// a used/owned count, and lets the player add or remove units. Tapping the cell adds one, but only
/// while UIEquipUpgrade.Instance exists and allows materials; tapping the remove button takes one
/// away. Holding either one repeats its action from FixedUpdate, and every change refreshes the
/// count text and raises OnClick so the owner can react.
/// </summary>
public class UIBlacksmithUpgradeItem : UIGridItem
{
    public UnityEngine.GameObject CornerMask;
    public tk2dSprite FragmentTag;
    public tk2dSprite Icon;
    public tk2dSprite Color;
    public tk2dTextMesh Count;
    public tk2dUIItem UIItem;
    public tk2dUIItem ButtonUIItem;
    public UIStars Stars;

    public tk2dTextMesh Strengthen;

    UIBlacksmithUpgradeData _goods;
    string _colorPrefix;
    /// <summary>
    /// This is the item currently held down. FixedUpdate repeats its action until OnUIItemUp clears
    /// this field.
    /// </summary>
    tk2dUIItem _currentDownItem = null;
    int _updateCount = 0;
    UnityEngine.Vector3 _mouseDown;

    void Awake()
    {
        UIItem.OnDownUIItem += OnUIItemDown;
        UIItem.OnUp += OnUIItemUp;
        UIItem.OnClickUIItem += OnUIItemClick;

        ButtonUIItem.OnDownUIItem += OnUIItemDown;
        ButtonUIItem.OnUp += OnUIItemUp;
        ButtonUIItem.OnClickUIItem += OnUIItemClick;
    }

    void FixedUpdate()
    {
        if (_currentDownItem != null)
        {
            // Counts fixed steps. After a press sets 20, the check passes 20 times, so the first
            // repeat fires on the 21st step. Resetting to 6 then makes it fire on every 7th step.
            if (_updateCount-- > 0)
            {
                return;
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

    void OnUIItemDown(tk2dUIItem item)
    {
        _currentDownItem = item;
        _updateCount = 20;
        _mouseDown = UnityEngine.Input.mousePosition;
    }

    void OnUIItemUp()
    {
        _currentDownItem = null;
    }

    void OnUIItemClick(tk2dUIItem uiitem)
    {
        // A tap on the cell also clears the held item so the hold-repeat stops. For the remove
        // button, OnUIItemUp clears it instead.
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

        // Fragments and soul stones share the fragment frame and show the corner mask, with
        // different tag sprites. Every other type uses the equipment frame and hides the mask.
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

        // The frame sprite name is the prefix plus the numeric color, so color 3 on equipment
        // gives equip_frame_3.
        Color.SetSprite(_colorPrefix + (ushort)_goods.Goods.Config.color);

        if (_goods.Goods.Config.type == GoodsType.SoulStones)
        {
            // Soul stone icons come from the hero head atlas and are scaled to 0.77. Other icons
            // are set back to unit scale because cells get reused.
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), string.Empty + _goods.Goods.Config.icon);
            Icon.transform.localScale = new UnityEngine.Vector3(0.77f, 0.77f, 1f);
        }
        else
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Goods.Config.icon);
            Icon.transform.localScale = UnityEngine.Vector3.one;
        }

        if (Stars != null)
        {
            // Stars show only for equipment above one star, with Star - 1 drawn, so a 3-star item
            // shows 2.
            Stars.gameObject.SetActive(_goods.Goods.Config.type == GoodsType.Equip && _goods.Goods.Star > 1);
            Stars.SetValueWithoutAnimation(_goods.Goods.Star - 1);
        }

        if (Strengthen != null)
        {
            Strengthen.text = _goods.Goods.Config.type == GoodsType.Equip ? "+" + _goods.Goods.Strengthen : string.Empty;
        }

        SetCount();
    }

    public UIBlacksmithUpgradeData GoodsData { get { return _goods; } }

    void SetCount()
    {
        if (Count != null)
        {
            // The count reads used/owned, for example 2/5. The remove button appears only once at
            // least one unit is used.
            Count.text = _goods.UsedCount + "/" + _goods.Goods.Number;
            ButtonUIItem.gameObject.SetActive(_goods.UsedCount > 0);
        }
    }

    void OnRemoveClick()
    {
        _goods.UsedCount = UnityEngine.Mathf.Max(0, _goods.UsedCount - 1);
        SetCount();
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    void OnGoodsClick()
    {
        if (UIEquipUpgrade.Instance != null && UIEquipUpgrade.Instance.MaterialAddable)
        {
            // The count is clamped to the owned number, so with 3 owned and 3 used it stays at 3,
            // yet OnClick still fires.
            _goods.UsedCount = UnityEngine.Mathf.Min(_goods.Goods.Number, _goods.UsedCount + 1);
            SetCount();
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }
}
