/*
 * A MonoBehaviour singleton tracks shop configs and the live shop state received from the server.
 * Initialize indexes ShopConfig by id and starts a repeating check every 60 seconds, aligned to
 * the minute. SetShopInfo stores server data in a ShopInfo marked dirty and starts a coroutine
 * that waits for the earliest disappear_time. When that time comes, the coroutine drops the shop,
 * records a model and refreshes scene buildings. GetShopInfo and the minute timer request fresh
 * data once refresh_time has passed. ShopDiscover requests data and shows the discovery tint at
 * once in level 2, or holds the shop id until level 2 loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto;

public class MyShopManager:MonoBehaviour
{
    public static MyShopManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The component is created on first access, so Instance never returns null after
                // this.
                _instance = Misc.Core.Framework.CreateComponent<MyShopManager>(true);
            }
            return _instance;
        }
    }
    public static void DisposeInstance()
    {
        if (_instance != null)
        {
            // This destroys only the component; the GameObject it sat on remains.
            GameObject.Destroy(_instance);
            _instance = null;
        }
    }
    public static MyShopManager _instance = null;
    bool _initialized = false;

    public void Initialize()
    {
        if (!_initialized)
        {
            GameConfigCollection gameCfgs = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
            for (int i = 0, count = gameCfgs.ShopConfigList.Count; i < count; i++)
            {
                ShopConfig sc = gameCfgs.ShopConfigList[i];
                _shopConfigPool[sc.id] = sc;
            }
            _initialized = true;
            //商店刷新时机，开服是整分钟数
            float first = 60 - ServerTime.Time % 60 + 1;
            // Unity looks the method up by its name string, so renaming InvokedTimerUpdate would
            // silently stop the timer.
            InvokeRepeating("InvokedTimerUpdate", first, 60);
        }
    }

    readonly Dictionary<ShopID, ShopConfig> _shopConfigPool = new Dictionary<ShopID, ShopConfig>();
    public ShopConfig GetShopConfig(ShopID id)
    {
        ShopConfig sc = null;
        _shopConfigPool.TryGetValue(id, out sc);
        return sc;
    }

    /// <summary>
    /// 通讯数据同步
    /// </summary>
    public ShopInfo SetShopInfo(t_goods_shop_info shopData)
    {
        ShopInfo info = null;
        ShopID id = (ShopID)shopData.shop_id;
        // A shop seen for the first time gets its config attached. That config is null if the id
        // is missing from the config pool.
        if (!_shopPool.TryGetValue(id, out info))
        {
            info = new ShopInfo() { Id = id };
            info.Config = GetShopConfig(id);
            _shopPool.Add(id, info);
        }
        info.ShopData = shopData;
        // The dirty flag lets the minute timer request a refresh once refresh_time has passed.
        info.IsDirty = true;
        //更新场景建筑
        if (info.ShopData != null && info.ShopData.disappear_time > 0 && SceneBuildingControl.Instance != null)
        {
            SceneBuildingControl.Instance.CheckBuildings();
        }
        // Each call starts a new coroutine without stopping earlier ones. All of them act on the
        // shared _infoToDisappear, which the most recent call sets.
        CheckDisapperTime();
        return info;
    }

    void OnLevelWasLoaded(int level_id)
    {
        if (level_id == 2)
        {//大世界
            // Nothing is pending, so no tint is shown.
            if (_shopDiscoverd == ShopID.None)
                return;
            SceneBuildingControl.Instance.CheckBuildings();
            (MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Shop_MysteryTint) as UIMysteryShopTint).SetShop(_shopDiscoverd);
            // The pending id is cleared so the tint appears only once.
            _shopDiscoverd = ShopID.None;
        }
    }

    readonly Dictionary<ShopID, ShopInfo> _shopPool = new Dictionary<ShopID, ShopInfo>();
    /// <summary>
    /// 商铺消失
    /// </summary>
    void ShopDisappear(ShopID id)
    {
        // Once removed, the shop reads as unavailable, and GetShopInfo will request it again from
        // the server.
        _shopPool.Remove(id);
        //记录模型已出现
        MyModelManager.Instance.AddModel(new model.ShopInfoModel() { ShopID = id });
        //更新场景建筑
        if (SceneBuildingControl.Instance != null)
            SceneBuildingControl.Instance.CheckBuildings();
    }
    
    /// <summary>
    /// 发现新建筑
    /// </summary>
    public void ShopDiscover(ShopID id)
    {
        MyNetManager.Instance.goodsController.GetShopInfo((int)id);
        // Outside level 2 the id is stored and shown by OnLevelWasLoaded.
        if (Application.loadedLevel == 2)
        {//大世界
            (MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Shop_MysteryTint) as UIMysteryShopTint).SetShop(id);
            SceneBuildingControl.Instance.CheckBuildings();
        }
        else
            _shopDiscoverd = id;
    }
    ShopID _shopDiscoverd = ShopID.None;
    public bool ShopAvailable(ShopID shopID)
    {
        ShopInfo info = null;
        if (_shopPool.TryGetValue(shopID, out info))
        {
            // A disappear_time of 0 means the shop never expires. An expired shop is removed
            // lazily here, on query.
            if (info.ShopData.disappear_time != 0 && info.ShopData.disappear_time <= ServerTime.Time)
            {
                ShopDisappear(shopID);
                return false;
            }
            return true;
        }
        return false;
    }

    ShopInfo _infoToDisappear;
    void CheckDisapperTime()
    {
        int time = 0;
        ShopInfo info = null;
        foreach (ShopInfo shop in _shopPool.Values)
        {
            if (shop.ShopData.disappear_time > 0)
            {
                // Keeps the smallest positive disappear_time. Example: shops at 500 and 300 pick
                // 300.
                if (time == 0 || time > shop.ShopData.disappear_time)
                {
                    time = shop.ShopData.disappear_time;
                    info = shop;
                }
            }
        }
        if (info != null)
        {
            _infoToDisappear = info;
            StartCoroutine(InvokeCheckDisappear(time - ServerTime.Time));
        }
    }

    IEnumerator InvokeCheckDisappear(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // The condition is checked again because new server data may have changed or cleared the
        // time during the wait.
        if (_infoToDisappear != null && _infoToDisappear.ShopData.disappear_time <= ServerTime.Time && _infoToDisappear.ShopData.disappear_time > 0)
        {
            ShopDisappear(_infoToDisappear.Id);
            _infoToDisappear = null;
        }
        // The next shop is re-armed; the chain stops when no shop has a positive disappear_time.
        CheckDisapperTime();
    }

    private void InvokedTimerUpdate()
    {
        foreach (ShopInfo info in _shopPool.Values)
        {
            if (info.ShopData == null)
                continue;
            
            if (info.IsDirty)
            {
                //商品恢复时已经有人访问该商铺，会引发不必要的请求
                if (info.ShopData.refresh_time <= ServerTime.Time)
                {
                    // The flag is cleared before the request so each refresh period sends one
                    // request; the reply goes through SetShopInfo, which sets the flag again.
                    info.IsDirty = false;
                    MyNetManager.Instance.goodsController.GetShopInfo((int)(info.Id));
                }
            }
        }
    }

    /// <summary>
    /// 默认隐式更新数据
    /// </summary>
    public ShopInfo GetShopInfo(ShopID id)
    {
        ShopInfo info = null;
        // An uncached shop returns null while the request is sent, and the data arrives later
        // through SetShopInfo. A cached shop returns its current, possibly stale, data.
        if (!_shopPool.TryGetValue(id, out info))
        {
            //获取
            MyNetManager.Instance.goodsController.GetShopInfo((int)id);
        }else if(info.ShopData!=null&&info.ShopData.refresh_time <= ServerTime.Time)
        {
            info.IsDirty = false;
            MyNetManager.Instance.goodsController.GetShopInfo((int)(info.Id));
        }
        return info;
    }
	
    void ShopUpdateCallback(System.Object key, System.Object param)
    {
        ShopInfo info = param as ShopInfo;
        MyNetManager.Instance.goodsController.GetShopInfo((int)(info.Id));
    }
}

public class ShopInfo
{
    public ShopID Id;
    public t_goods_shop_info ShopData;
    public ShopConfig Config;
    public bool IsDirty;
    public int GetRefreshCost()
    {
        int refresh_times = ShopData.refresh_times;
        // Extra refreshes reuse the last price. Example: costs {10,20,50} with 5 refreshes done
        // read index 2, which is 50.
        if (refresh_times >= Config.refresh_cost.Length)
        {
            refresh_times = Config.refresh_cost.Length - 1;
        }
        return Config.refresh_cost[refresh_times];
    }

    public List<IGridDataHolder> GetGoodsList()
    {
        List<IGridDataHolder> list = new List<IGridDataHolder>();
        foreach (proto.p_shop_goods p in this.ShopData.shop_goods)
        {
            // Each server goods entry is wrapped with a GoodsNode built from its type id, count
            // and goods config, and tagged with this shop's id.
            list.Add(new ShopGoods() { Data = p, Node = new GoodsNode().Init(0, p.goods_tid, p.num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(p.goods_tid), -1)
            , Shop = this.Id });
        }
        return list;
    }
}

public class ShopGoods : IGridDataHolder
{
    public ShopID Shop;
    public proto.p_shop_goods Data;
    public GoodsNode Node;
}

public class ShopJsonData
{
    public List<ShopConfig> rules;
}

[Serializable]
public class ShopConfig
{
    public ShopID id;
    public int type;
    public int[] refresh_time;
    public int level;
    public MoneyType refresh_cost_type;
    public int[] refresh_cost;
    public int disappear_time;
    public string shop_name;
}
