/*
 * Keeps the charge and VIP config from the "charge" collection and the charge state sent by the
 * server, and turns them into list data and red-dot checks. Initialize copies the config pools
 * once. Shop purchase counts and activity state arrive later through UpdateChargeShopList and
 * SetChargeState. The getters ask playerController for that data the first time they find none.
 * InitTrackDetector registers the Detect methods with MyTrackPointManager, so each TrackPointType
 * is answered from this cached state.
 */
using System;
using System.Collections.Generic;
using proto;

public class MyChargeManager : mySingleton<MyChargeManager>
{
    #region member
    /// <summary>
    /// Value order sets the sort in GetChargeAccList: avail (0), then unavail (1), then awarded
    /// (2).
    /// </summary>
    public enum ChargeItemState
    {
        avail,
        unavail,
        awarded
    }

    /// <summary>
    /// undefined (-1) means the server state is not known yet, which the detectors treat
    /// separately.
    /// </summary>
    public enum FirstChargeStateDef
    {
        undefined = -1,
        unavail = 0,
        avail = 1,
        awarded = 2
    }

    public FirstChargeStateDef FirstChargeState { get; set; } = FirstChargeStateDef.undefined;

    private readonly Dictionary<int, ChargeShopData> _chargeShopData = new Dictionary<int, ChargeShopData>();
    private readonly Dictionary<int, ChargeAccConfig> _chargeAccPool = new Dictionary<int, ChargeAccConfig>();
    private readonly Dictionary<int, ChargeContConfig> _chargeContPool = new Dictionary<int, ChargeContConfig>();
    private readonly Dictionary<int, GiftConfig> _giftConfigPool = new Dictionary<int, GiftConfig>();
    private VipDescConfig[] _vipDescPool;
    private VipConfig[] _vipConfigPool;
    private bool _initialized;
    private int _maxVipLevel;
    /// <summary>
    /// Set before the server request is sent, so the request goes out at most once even while its
    /// answer is pending.
    /// </summary>
    private bool _chargeShopInited;
    private bool _chargeStateInited;

    private t_charge_state _chargeState;
	private t_section_charge_state _sectionChargeState;

    public bool FirstChargeClicked;

    #endregion

    #region init
    /// <summary>
    /// Wraps each shop row in a ChargeShopData with no purchase data yet; every pool is keyed by
    /// config id, with a repeated id keeping the last row.
    /// </summary>
    public void Initialize()
    {
        if (!_initialized)
        {
            _initialized = true;
            ChargeConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<ChargeConfigCollection>("charge");
            _vipDescPool = collection.VipDescPool;
            _vipConfigPool = collection.VipConfigPool;
            foreach (ChargeShopConfig i in collection.ChargeShopDataList)
            {
                var data = new ChargeShopData
                {
                    config = i,
                };
                _chargeShopData[i.id] = data;
            }
            foreach (ChargeAccConfig i in collection.ChargeAccConfigList)
            {
                _chargeAccPool[i.id] = i;
            }
            foreach (ChargeContConfig i in collection.ChargeContConfigList)
            {
                _chargeContPool[i.id] = i;
            }
            foreach (GiftConfig i in collection.GiftConfigList)
            {
                _giftConfigPool[i.id] = i;
            }
            // MaxVipLevel is the last description row's level, so rows must be in ascending level
            // order.
            _maxVipLevel = _vipDescPool[_vipDescPool.Length - 1].level;
        }
    }

    /// <summary>
    /// 初始化活动状态
    /// </summary>
    public void InitOnStart()
    {
        mySingleton<MyNetManager>.Instance.playerController.GetFirstChargeState();
    }

    #endregion

    #region vip设置
    /// <summary>
    /// Indexes the array by level directly, so entry i must be the row for VIP level i; levels
    /// above MaxVipLevel return null.
    /// </summary>
    public VipDescConfig GetVipDesc(int vip_level)
    {
        return vip_level <= MaxVipLevel ? _vipDescPool[vip_level] : null;
    }

    public VipConfig GetVipConfig(int vip_level)
    {
        return vip_level <= MaxVipLevel ? _vipConfigPool[vip_level] : null;
    }

    /// <summary>
    /// Finds the lowest VIP level whose named int field reaches value, read through reflection.
    /// Field "tower_times" with value 3 returns the first level with tower_times of 3 or more, or
    /// null if none. An unknown field name or a non-int field throws inside the try; the message is
    /// logged and null is returned.
    /// </summary>
    public VipConfig GetVipConfigForFunc(string field, int value)
    {
        VipConfig node = null;
        try
        {
            Type type = typeof (VipConfig);
            var info = type.GetField(field);
            for (int i = 0; i <= MaxVipLevel; i++)
            {
                var n = _vipConfigPool[i];
                int v = (int) info.GetValue(n);
                if (v >= value)
                {
                    node = n;
                    break;
                }
            }
        }
        catch (Exception e)
        {
            myDebug.Log(e.Message);
        }
        return node;
    }

    #endregion

    #region 充值商店

    /// <summary>
    /// 获取充值商店数据
    /// </summary>
    public ChargeShopData GetChargeShopItemData(int id)
    {
        ChargeShopData node = null;
        _chargeShopData.TryGetValue(id, out node);
        return node;
    }

    /// <summary>
    /// 通过产品id获取对应商店数据
    /// </summary>
    public ChargeShopData GetChargeShopItemData(string product_id)
    {
        ChargeShopData data = null;
        if (!string.IsNullOrEmpty(product_id))
        {
            var etor = _chargeShopData.Values.GetEnumerator();
            while (etor.MoveNext())
            {
                if (etor.Current.config.product_id == product_id)
                {
                    data = etor.Current;
                    break;
                }
            }
            etor.Dispose();
        }
        return data;
    }

    /// <summary>
    /// 更新充值商店
    /// </summary>
    public void UpdateChargeShopList(List<t_charge_shop_buy_times> list)
    {
        List<t_charge_shop_buy_times>.Enumerator etor = list.GetEnumerator();
        while (etor.MoveNext())
        {
            if (_chargeShopData.ContainsKey(etor.Current.id))
            {
                _chargeShopData[etor.Current.id].data = etor.Current;
            }
        }
        etor.Dispose();
        _chargeShopInited = true;
    }

    /// <summary>
    /// 获取充值商店数据
    /// </summary>
    public List<IGridDataHolder> GetChargeShopList()
    {
        var list = new List<IGridDataHolder>();
        if (!_chargeShopInited)
        {
            _chargeShopInited = true;
            mySingleton<MyNetManager>.Instance.playerController.GetChargeShopInfo();
        }
        var etor = _chargeShopData.Values.GetEnumerator();
        while (etor.MoveNext())
        {
            if (etor.Current.data == null || 
                etor.Current.data.times < etor.Current.config.times_limit ||
                etor.Current.config.times_limit == 0)
            {
                list.Add(etor.Current);
            }
        }
        etor.Dispose();
        list.Sort((a, b) =>
        {
            var d1 = a as ChargeShopData;
            var d2 = b as ChargeShopData;
            return d1.config.idx - d2.config.idx;
        });
        return list;
    }
    #endregion

    #region 充值活动
    public void SetChargeState(t_charge_state state)
    {
        _chargeState = state;
        _chargeStateInited = true;
    }

    /// <summary>
    /// The first call with nothing cached asks the server and returns null until SetChargeState
    /// stores the answer.
    /// </summary>
    public t_charge_state GetChargeState()
    {
        if (_chargeState == null && !_chargeStateInited)
        {
            _chargeStateInited = true;
            mySingleton<MyNetManager>.Instance.playerController.GetChargeState();
        }
        return _chargeState;
    }

    /// <summary>
    /// 获取累充活动
    /// </summary>
    public void GetChargeAccList(List<IGridDataHolder> list) 
    {
        t_charge_state state = GetChargeState();
        list.Clear();
        if (state != null)
        {
            var etor = _chargeAccPool.Values.GetEnumerator();
            while (etor.MoveNext())
            {
                var data = new ChargeAccItemData
                {
                    config = etor.Current,
                };
                if (state.acc_awards.Contains(data.config.id))
                {
                    data.state = ChargeItemState.avail;
                }
                else if (state.acc_awards_got.Contains(data.config.id))
                {
                    data.state = ChargeItemState.awarded;
                }
                else
                {
                    data.state = ChargeItemState.unavail;
                }
                list.Add(data);
            }
            etor.Dispose();
            list.Sort((x ,y) =>
            {
                var o1 = x as ChargeAccItemData;
                var o2 = y as ChargeAccItemData;
                if (o1.state != o2.state)
                {
                    return (int)o1.state - (int)o2.state;
                }
                else 
                {
                    return o1.config.id - o2.config.id;
                }
            });
        }
    }

    /// <summary>
    /// 获取连充活动
    /// </summary>
    public void GetChargeContList(List<IGridDataHolder> list)
    {
        t_charge_state state = GetChargeState();
        list.Clear();
        if (state != null)
        {
            var etor = _chargeContPool.Values.GetEnumerator();
            while (etor.MoveNext())
            {
                var data = new ChargeContItemData
                {
                    config = etor.Current,
                };
				if(state.cont_awards.Contains(data.config.id)) {
					data.state = ChargeItemState.avail;
				} else {
					data.state = ChargeItemState.unavail;
				}
                list.Add(data);
            }
            etor.Dispose();
            list.Sort((x ,y) =>
            {
                ChargeContItemData o1 = x as ChargeContItemData;
                ChargeContItemData o2 = y as ChargeContItemData;
                return o1.config.id - o2.config.id;
            });
        }
    }

    /// <summary>
    /// 获取累充配置
    /// </summary>
    public ChargeAccConfig GetAccConfig(int id)
    {
        ChargeAccConfig node = null;
        _chargeAccPool.TryGetValue(id, out node);
        return node;
    }

    /// <summary>
    /// 获取连充配置
    /// </summary>
    public ChargeContConfig GetContConfig(int id)
    {
        ChargeContConfig node = null;
        _chargeContPool.TryGetValue(id, out node);
        return node;
    }

	public t_section_charge_state GetSectionChargeState() {
		return _sectionChargeState;
	}
	
	public void SetSectionChargeState(t_section_charge_state state)
    {
		_sectionChargeState = state;
    }
	
	/// <summary>
    /// 获取礼包配置
    /// </summary>
    public GiftConfig GetGiftConfig(int id)
    {
        GiftConfig node = null;
        _giftConfigPool.TryGetValue(id, out node);
        return node;
    }

    #endregion

    #region trackPoint
    /// <summary>
    /// 最大VIP等级
    /// </summary>
    public int MaxVipLevel
    {
        get { return _maxVipLevel; }
    }

    /// <summary>
    /// All four detectors ignore their int parameter.
    /// </summary>
    public void InitTrackDetector()
    {
        mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.Charge, DetectCharges);
        mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.VipGift, DetectVipGift);

        mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.FirstCharge, DetectFirstCharge);
        mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.FirstChargeButton, DetectFirstChargeButton);
    }

    /// <summary>
    /// True when either acc or cont rewards can be claimed.
    /// </summary>
    bool DetectCharges(int param)
    {
        if (!DetectAccAvail() && !DetectContAvail())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Undefined shows nothing and avail always shows. Unavail shows only while FirstChargeClicked
    /// is false, and awarded never shows.
    /// </summary>
    public bool DetectFirstCharge(int param = 0) 
    {
        if (FirstChargeState == FirstChargeStateDef.undefined)
        {
            return false;
        }
        if (FirstChargeState == FirstChargeStateDef.avail)
        {
            return true;
        }
        return FirstChargeState != FirstChargeStateDef.awarded && !FirstChargeClicked;

    }

    /// <summary>
    /// While the state is undefined this requests it and returns false if it is still undefined;
    /// after that the button shows for avail and unavail and hides once awarded.
    /// </summary>
    public bool DetectFirstChargeButton(int param = 0)
    {
        if (FirstChargeState == FirstChargeStateDef.undefined)
        {
            mySingleton<MyNetManager>.Instance.playerController.GetFirstChargeState();
        }

        if (FirstChargeState == FirstChargeStateDef.awarded)
        {
            return false;
        }
        return FirstChargeState != FirstChargeStateDef.undefined;
    }

    /// <summary>
    /// True if any cont config id is in cont_awards; false while the state is unknown.
    /// </summary>
    public bool DetectContAvail()
    {
        var state = GetChargeState();
        if (state != null)
        {
            var etor = _chargeContPool.Values.GetEnumerator();
            while (etor.MoveNext())
            {
                if (state.cont_awards.Contains(etor.Current.id))
                {
                    return true;
                }
            }
            etor.Dispose();
        }
        return false;
    }

    /// <summary>
    /// True when the player's VIP level is above 0, that level's config has vip_day_gift above 0,
    /// and the server time's year, month or day is greater than the last gift time's. Last gift on
    /// 10 March and now 11 March gives true through the day; the same date gives false.
    /// </summary>
    public bool DetectVipGift(int param = 0)
    {
        VipConfig config = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
        var now = GameUtility.GetDateTime(ServerTime.Time);
        var last = GameUtility.GetDateTime(mySingleton<PlayerInfo>.Instance.last_vip_gift_time);
        var result = mySingleton<PlayerInfo>.Instance.vip_level > 0 && config != null && config.vip_day_gift > 0 &&
                     (now.Year > last.Year || now.Month > last.Month || now.Day > last.Day);
        return result;
    }

    /// <summary>
    /// Any id in acc_awards counts; false while the state is unknown.
    /// </summary>
    public bool DetectAccAvail()
    {
        var state = GetChargeState();
        if (state != null)
        {
            return state.acc_awards.Count > 0;
        }
        return false;
    }
    #endregion
}
