/*
 * Lets the player pick backpack goods to feed to a guild guard, and previews the level and exp
 * that would result before the feed is sent. Showing the panel rebuilds the grid of feedable goods
 * and loads the guard's animated model. UIGuildGuard calls SetInfoData right after Show to seed
 * _nowlevel and _nowexp from the server state. UpdateCount then moves those two values by the
 * change in the summed guard_exp of the selection. FeedBtn_OnClick sends the chosen goods, and
 * FeedResult either plays an effect and clears the selection or redraws the stored server state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;

public class UIGuardFeedGoodsList : UISubBase
{
    /// <summary>
    /// Set in _SetShow and cleared in _OnDeactived, so it refers to this panel only while it is
    /// active.
    /// </summary>
    public static UIGuardFeedGoodsList Instance;

    public UIGuardStar Star;

    public tk2dUIProgressBar ProgBar;

    public TextMesh ProgText;

    public GridLayout Materials;

    public tk2dUIItem HeroContainer;

    public tk2dUIItem FeedBtn;

    public tk2dUIItem CloseBtn;

    public tk2dUIItem Mask;

    public TextMesh Level;

    private UIEffect effect;

    /// <summary>
    /// Server state last given to SetInfoData; FeedResult redraws from it when a feed fails.
    /// </summary>
    private t_guild_guard_state _guardInfo;

    private Hero _heroAvatar;

    private HeroConfig _heroConfig;

    private int _avatarID;


    /// <summary>
    /// Grid rows rebuilt by SetUpgradeMaterials each time the panel is shown or refreshed.
    /// </summary>
    private readonly List<IGridDataHolder> _data = new List<IGridDataHolder>();

    /// <summary>
    /// Each row whose count has been changed, recorded once; the feed request and the exp total
    /// read UsedCount from these rows.
    /// </summary>
    private readonly List<UIBlacksmithUpgradeData> _goodsUsed = new List<UIBlacksmithUpgradeData>();

    /// <summary>
    /// Request buffer that is reused; it is cleared at the start of each feed click and after a
    /// success.
    /// </summary>
    private List<p_goods_list> _feed_list = new List<p_goods_list>();

    /// <summary>
    /// Projected exp within _nowlevel for the current selection; SetInfoData sets it and
    /// UpdateCount moves it.
    /// </summary>
    private int _nowexp;

    private int _nowlevel;

    /// <summary>
    /// Number of entries in GuardList; UpdateCount never levels past this value.
    /// </summary>
    private int _maxlevel;

    /// <summary>
    /// 缓存之前的操作的喂狗经验 防止出现已经分配的变少的bug
    /// </summary>
    private int _oldexp;
    protected override void _Awake()
    {
		base._Awake();
		FeedBtn.OnClick += FeedBtn_OnClick;
        HeroContainer.OnClick += OnHeroClick;
        CloseBtn.OnClick += Hide;
        Mask.OnClick += Hide;
    }

    private void OnHeroClick()
    {
        // Integer Random.Range excludes 9, so one of animation indices 1 to 8 is played.
        if (_heroAvatar != null) {
            _heroAvatar.PlayByIndex(UnityEngine.Random.Range(1, 9));
        }
    }

    protected override void _SetShow()
    {
		base._SetShow();
        gameObject.SetActive(true);
        Instance = this;
        //set 喂食界面的装备栏
        SetUpgradeMaterials();
        //创建Avatar
        LoadAvatar();
	}
	
	protected override void _SetHide()
    {
		base._SetHide();
        gameObject.SetActive(false);
        // Hiding drops the selection and the exp baseline so the next opening starts from zero,
        // then asks the server for fresh guard state.
        _goodsUsed.Clear();
        _oldexp = 0;
        MyNetManager.Instance.guildController.GetGuardState();
    }

    private void FeedBtn_OnClick()
    {
        _feed_list.Clear();
        // Only rows with a positive count are sent; rows lowered back to zero stay in _goodsUsed
        // but are skipped here.
        foreach (UIBlacksmithUpgradeData data in _goodsUsed) {
            if (data.UsedCount > 0) {
                _feed_list.Add(new p_goods_list()
                    {
                        goods_id = data.Goods.Id,
                        num = data.UsedCount,
                    });
                Debug.Log("id:" + data.Goods.Id + " num:" + data.UsedCount);
            }
        }

        Debug.Log("count:" + _feed_list.Count);

        if (_feed_list.Count > 0) {
            MyNetManager.Instance.guildController.SetFeedGoods(_feed_list);
        }
        else {
            MyUIManager.Instance.UI_TextTint.Show("请选择喂食装备");
        }
    }

    protected override void _OnDeactived()
    {
		base._OnDeactived();
        Instance = null;
    }

    public void SetInfoData(t_guild_guard_state info)
    {
        _guardInfo = info;
        _nowexp = info.exp;
        _nowlevel = info.level;
        SetGuardInfo(info);
        _maxlevel = MyGuildManage.Instance.GuardList.Count;
    }

    public void SetGuardInfo(t_guild_guard_state info)
    {
        // Stars count whole tens of levels, e.g. level 27 gives floor(2.7) = 2 stars.
        int star = Convert.ToInt32(Math.Floor(info.level / 10f));
        Star.ShowStar(star);
        // Progress is exp over the threshold stored for this level, e.g. 30 of 200 gives 0.15.
        ProgBar.Value = info.exp / (float)MyGuildManage.Instance.GuardList[info.level].exp;
        ProgText.text = string.Format("{0}/{1}",info.exp,MyGuildManage.Instance.GuardList[info.level].exp);
        Level.text = "Lv."+info.level;
    }

    public bool MaterialAddable
    {
        get
        {
            // Adding is allowed below the top level, or at the top level while exp is still under
            // that level's threshold.
            return _nowlevel < _maxlevel || (_maxlevel == _nowlevel && _nowexp < MyGuildManage.Instance.GuardList[_maxlevel].exp);
        }
    }

    public void RefashMaterials()
    {
        // Rebuilds only while visible; a hidden panel rebuilds on its next show anyway.
        if (IsShow) {
            SetUpgradeMaterials();
        }
    }

    private void SetUpgradeMaterials()
    {
        // Both lists are reset, so any counts chosen before a rebuild are dropped.
        _data.Clear();
        _goodsUsed.Clear();

        MyGoodsManager.Instance.ForEach((node) =>
            {
                // 上阵的英雄不显示
                if (node.HeroID > 0) {
                    return;
                }
                if (node.Config.type == GoodsType.Equip) {
                    // Equipment can be fed unless its subtype is fashion or ornament.
                    if (node.Config.subtype == (int)proto.EquipType.fashion || node.Config.subtype == (int)proto.EquipType.ornament) {
                        return;
                    }
                    // The resolve key joins 1, color, subtype and star, e.g. color 3, subtype 2,
                    // star 1 gives "1,3,2,1". A matching entry supplies this row's guard_exp;
                    // without a match the config's own value is kept.
                    string key = "1," + ((int)node.Config.color) + "," + node.Config.subtype + "," + node.Star;
                    GoodsNode clone =  node.Clone();
                    GoodsResolveConfig value;
                    if(MyGoodsManager.Instance.GoodsResolveList.TryGetValue(key,out value))
                    {
                        clone.Config = node.Config.Clone();
                        clone.Config.guard_exp = value.guard_exp;
                    }
                    _data.Add(new UIBlacksmithUpgradeData { Goods = clone });
                }
                else if (node.Config.subtype == 18) {
                    // Apart from equipment, only goods of subtype 18 are listed, using the
                    // backpack node itself.
                    _data.Add(new UIBlacksmithUpgradeData { Goods = node });
                }
            });

        // Ascending by type, then color, then strengthen level and star for equipment, with TypeId
        // as the last tie-breaker.
        _data.Sort((x, y) => {
            UIBlacksmithUpgradeData gx = x as UIBlacksmithUpgradeData;
            UIBlacksmithUpgradeData gy = y as UIBlacksmithUpgradeData;
            int result = gx.Goods.Config.type - gy.Goods.Config.type;
            if (result == 0) {
                result = gx.Goods.Config.color - gy.Goods.Config.color;
            }

            if (result == 0 && gx.Goods.Config.type == GoodsType.Equip) {
                result = gx.Goods.Strengthen - gy.Goods.Strengthen;

                if (result == 0) {
                    result = gx.Goods.Star - gy.Goods.Star;
                }
            }

            if (result == 0) {
                result = gx.Goods.TypeId - gy.Goods.TypeId;
            }
            return result;
        });

        Materials.SetData(_data);
    }

    public void LoadAvatar()
    {
        // The model comes from the hero config of the guild's GuardId; with no config nothing is
        // shown.
        _heroConfig = MyHeroManager.Instance.GetHeroConfig(MyGuildManage.Instance.GuardId);
        if (_heroConfig != null)
        {
            // A unit already cached by icon is built at once; otherwise SetAvatar runs as the
            // download callback.
            if (UnitFactory.Instance.IsCache(_heroConfig.icon))
            {
                SetAvatar(null);
            }
            else
            {
                UnitFactory.Instance.AssetBundleDownload(_heroConfig.id, GameUtility.AssetBundleType.Unit, SetAvatar);
            }
        }
    }

    public void ClearAvatar()
    {
        if (_heroAvatar != null)
        {
            UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject, _avatarID);
            _heroAvatar = null;
        }
    }

    private void SetAvatar(UnitResource resource = null)
    {
        // Any earlier model is destroyed first so repeated loads leave one model, and nothing is
        // created while the panel is inactive.
        ClearAvatar();
        if (this.gameObject.activeInHierarchy && _heroConfig != null)
        {
            var obj = UnitFactory.Instance.CreateUnitAnim(_heroConfig.id);
            // The icon is kept because ClearAvatar passes it back to DestroyUnitAnim.
            _avatarID = _heroConfig.icon;
            _heroAvatar = obj.GetComponent<Hero>();
            _heroAvatar.transform.parent = HeroContainer.transform;
            _heroAvatar.transform.localPosition = Vector3.zero;
            _heroAvatar.transform.localScale = new Vector3(2, 2, 1);

            var child = _heroAvatar.GetComponentInChildren<SmoothMoves.BoneAnimation>().gameObject;
            _heroAvatar.gameObject.layer = 8;
            child.gameObject.layer = 8;
            child.renderer.sortingLayerID = 3;        //首先将精灵放入 UI 层，而不是游戏层. 这样就可以先绘制 UI.
            child.renderer.sortingOrder = 33;         //保证相对于所有其他的层在 UI 层里他也会在最上层.
            _heroAvatar.PlayByName("idle");
        }
    }

    /// <summary>
    /// 计算狗提供的经验
    /// </summary>
    public void UpdateCount(UIBlacksmithUpgradeData data)
    {
        // The total below is summed over every recorded row, not just data.
        if (!_goodsUsed.Contains(data))
        {
            _goodsUsed.Add(data);
        }
        var iter = _goodsUsed.GetEnumerator();
        int exp = 0;
        while (iter.MoveNext())
        {
            if (iter.Current.UsedCount > 0)
            {
                exp += iter.Current.Goods.Config.guard_exp * iter.Current.UsedCount;
            }
        }

        // _oldexp holds the total already applied to the preview, so only the difference moves
        // level and exp; an unchanged total does nothing.
        if (exp == _oldexp)
        {
            return;    
        }
        if (exp > _oldexp)
        {
            // Gain: the level rises while it is below _maxlevel and exp reaches that level's
            // threshold, and the rest carries over. E.g. level 1 with threshold 100, exp 80 and a
            // gain of 50 gives level 2 with exp 30; the next pass adds 0 and stops.
            int oldexp = exp;
            exp = exp - _oldexp;
            _oldexp = oldexp;
            while (true)
            {
                if (_nowlevel < _maxlevel && _nowexp + exp >= MyGuildManage.Instance.GuardList[_nowlevel].exp)
                {
                    _nowlevel++;
                    _nowexp = _nowexp + exp - MyGuildManage.Instance.GuardList[_nowlevel - 1].exp;
                    exp = 0;
                }
                else
                {
                    _nowexp = _nowexp + exp;
                    break;
                }
            }
        }
        else
        {
            // Loss: if removing the difference would push exp below zero, the level steps back and
            // that level's threshold is added. E.g. level 2, exp 30, total going from 150 to 100:
            // 30 - 50 < 0, so with a level 1 threshold of 100, exp becomes 100 + 30 + 100 - 150 =
            // 80.
            int newExp = exp;
            if (_nowexp + exp - _oldexp < 0)
            {
                while (true)
                {
                    _nowlevel -= 1;
                    if (_nowexp < 0)
                    {
                        _nowexp = MyGuildManage.Instance.GuardList[_nowlevel].exp + _nowexp;
                    }
                    else
                    {
                        _nowexp = MyGuildManage.Instance.GuardList[_nowlevel].exp + _nowexp + exp - _oldexp;
                    }
                    if (_nowexp >=0)
                    {
                        break;
                    }
                    exp += MyGuildManage.Instance.GuardList[_nowlevel].exp;
                }
            }
            else
            {
                // Otherwise the difference is simply taken from the current exp.
                _nowexp = _nowexp - (_oldexp - exp);
            }
            _oldexp = newExp;
        }
        SetGuardInfo(new t_guild_guard_state
        {
            exp = _nowexp,
            level = _nowlevel
        });
    }

    public void FeedResult(bool IsSucc)
    {
        if (IsSucc)
        {
            // Any earlier effect is destroyed before a new one is created, so repeated successes
            // leave a single effect.
            if (effect != null)
            {
                effect.Destroy();
                effect = null;
            }
            effect = UIFactory.Instance.CreateUIEffect(UIEffectType.hero_upgrade);
            effect.Play(HeroContainer.transform, new Vector3(0, 50, 0));
            // The selection and baseline are reset, and the backpack is requested again from the
            // server.
            _goodsUsed.Clear();
            _feed_list.Clear();
            _oldexp = 0;
            MyNetManager.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
        }
        else
        {
            // On failure only the display is redrawn, using the stored server state.
            SetGuardInfo(_guardInfo);
        }
    }
}
