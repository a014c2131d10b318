/*
 * Holds the daily sign-in and login-award configs together with the player's state for both.
 * Initialize loads three tables once from the "game" config: sign entries grouped by month, sign
 * treasures by id, and login awards by day. Setting SignInfo or LoginAwardInfo queues the matching
 * track point. The detectors registered in InitTrackDetector report whether today's date is
 * unsigned, or whether any reached login day is still unclaimed.
 */
using System;
using System.Collections.Generic;

using Misc.Core;
using proto;
using GameEvents;
using QTimer = Misc.Core.QTimer<string>; // make alias for generic type to separate namspace

public class MySignManager : mySingleton<MySignManager>
{
    private bool _initialized = false;

	private readonly Dictionary<int, List<SignConfig>> _signConfigPool = new Dictionary<int,List<SignConfig>>();
    private readonly Dictionary<int, SignTreasureConfig> _signTreasureConfigPool = new Dictionary<int,SignTreasureConfig>();
    private readonly Dictionary<int, LoginAwardConfig> _loginAwardPool = new Dictionary<int, LoginAwardConfig>();

    private t_player_sign_state _signInfo;
    public t_player_sign_state SignInfo
    {
        get { return _signInfo; }
        set 
        { 
            _signInfo = value;
            MyTrackPointManager.Instance.EnqueueType(TrackPointType.Sign);
        }
    }

    private t_login_award_state _loginAwardInfo;
    public t_login_award_state LoginAwardInfo
    {
        get { return _loginAwardInfo; }
        set {
            _loginAwardInfo = value;
            MyTrackPointManager.Instance.EnqueueType(TrackPointType.LoginAward);
        }
    }

    public void Initialize()
    {
        if (!_initialized)
        {
            InitSignConfig();
            InitSignTreasureConfig();
            InitLoginAwardPool();
            _initialized = true;
        }
    }

    void InitLoginAwardPool()
    {
        GameConfigCollection gameCfg = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
        foreach (LoginAwardConfig info in gameCfg.LoginAwardConfigList)
        {
            // A repeated day overwrites the earlier entry.
            this._loginAwardPool[info.day] = info;
        }
    }

    void InitSignTreasureConfig()
    {
        GameConfigCollection gameCfgs = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
        foreach (SignTreasureConfig info in gameCfgs.SignTreasureConfigList)
        {
            this._signTreasureConfigPool[info.id] = info;
        }
    }

    void InitSignConfig()
    {
        GameConfigCollection gameCfgs = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
        List<SignConfig> list = null;
        int index = 0;
        foreach(SignConfig info in gameCfgs.SignConfigList)
        {
			// A new list is looked up only when the month changes from the previous entry. A month
			// that appears again later is appended to its existing list. Example: months 1,1,2,1
			// give month 1 three entries, in config order.
			if(index != info.month)
            {
                index = info.month;
                if (!_signConfigPool.TryGetValue(index, out list))
                {
                    list = new List<SignConfig>();
                    _signConfigPool[index] = list;
                }
            }
			list.Add(info);
		}
    }

    public LoginAwardConfig GetLoginAwardConfig(int day)
    {
        LoginAwardConfig info = null;
        this._loginAwardPool.TryGetValue(day, out info);
        return info;
    }

    public SignConfig GetSignConfig(ushort month, ushort day)
    {
        SignConfig info = null;
        List<SignConfig> list = GetSignConfigs(month);
        // day is a zero-based position in the month's list, not the entry's day field. Example: a
        // 30-entry list returns the first entry for 0 and null for 30.
        if (list != null && list.Count > day)
        {
            info = list[day];
        }
        return info;
    }

    public SignTreasureConfig GetSignTreasureConfig(int id)
    {
        SignTreasureConfig info = null;
        _signTreasureConfigPool.TryGetValue(id, out info);
        return info;
    }

    public List<SignConfig> GetSignConfigs(ushort month)
    {
        List<SignConfig> list = null;
        _signConfigPool.TryGetValue(month, out list);
        return list;
    }

    #region tracking
    public void InitTrackDetector()
    {
        MyTrackPointManager.Instance.RegisterDetector(TrackPointType.Sign, SignDetector);
        MyTrackPointManager.Instance.RegisterDetector(TrackPointType.LoginAward, LoginAwardDetector);
    }
    #endregion

    #region Login Award

    public bool IsLoginAwardClaimed(int day)
    {
        bool result = false;
        if (this.LoginAwardInfo != null)
        {
            // Without state, the method reports every day as unclaimed.
            return this.LoginAwardInfo.got_list.Contains(day);
        }
        return result;
    }

    /// <summary>
    /// 是否满足登录
    /// </summary>
    public bool IsLoginAwardAvailable(int day)
    {
        bool result = false;
        if (this.LoginAwardInfo != null)
        {
            // Example: login_days 3 and got {1} make day 2 available. Day 4 is not available, and
            // neither is day 1.
            return day <= this.LoginAwardInfo.login_days && !this.LoginAwardInfo.got_list.Contains(day);
        }
        return result;
    }

    private bool LoginAwardDetector(int param=0)
    {
        bool result = false;
        if (this.LoginAwardInfo != null)
        {
            // Days 1 through login_days are scanned, and the first unclaimed one ends the search
            // with true.
            for (int i = 1; i <= this.LoginAwardInfo.login_days; i++)
            {
                if (!this.LoginAwardInfo.got_list.Contains(i))
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    public List<IGridDataHolder> GetLoginAwardConfigList()
    {
        List<IGridDataHolder> items = new List<IGridDataHolder>();
        foreach (LoginAwardConfig config in this._loginAwardPool.Values)
        {
            items.Add(config);
        }
        // Dictionary order is not defined, so entries are sorted by day ascending through day
        // subtraction.
        items.Sort(delegate(IGridDataHolder x, IGridDataHolder y)
        {
            LoginAwardConfig config_x = x as LoginAwardConfig;
            LoginAwardConfig config_y = y as LoginAwardConfig;
            return config_x.day - config_y.day;
        });
        return items;
    }
    #endregion

    private bool SignDetector(int param=0)
    {
        // Only the day of the month from the server date is compared with sign_days.
        DateTime time = GameUtility.GetDateTime(ServerTime.Time);
        // With no sign state yet, this reports nothing to sign.
        return (SignInfo != null && !SignInfo.sign_days.Contains(time.Day));
    }
}

public class SignJsonData
{
    public List<SignConfig> rules;
}

public class SignTreasureJsonData
{
    public List<SignTreasureConfig> rules;
}

public class LoginAwardConfigJsonData
{
    public List<LoginAwardConfig> rules;
}

[Serializable]
public class SignTreasureConfig : IGridDataHolder
{
    public int id;
    public int times;
    public int[] goods_tid;
    public int[] num;
}

[Serializable]
public class SignConfig : IGridDataHolder
{
    public int month;
    public int day;
    public int goods_tid;
    public int num;
    public int cost;
}

[Serializable]
public class LoginAwardConfig : IGridDataHolder
{
    public int day;
    public int[] goods_tid;
    public int[] goods_num;
}
