/*
 * Loads two tables once from the "game" config. The first maps a purchase count to its gold
 * config; the second gives a coin amount per role level. GetMidasConfig returns null for counts
 * missing from the table. GetMidasCoin turns a level into an array index and returns 0 for levels
 * outside the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyMidasManager : mySingleton<MyMidasManager>
{
    private bool _initialized = false;

	private readonly Dictionary<int, MidasConfig> _midasConfigMap = new Dictionary<int, MidasConfig>();
	
	public int MAX_CONFIG_MIDAS_TIMES = 0;
    public int midas_max_times;
    public int midas_times;
    private int[] _midasCoinConfig = new int[GameUtility.MAX_ROLE_LEVEL];

    public void Initialize()
    {
        if (!_initialized)
        {
            GameConfigCollection gameCfg = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
            InitMidasConfig(gameCfg);
            InitMidasCoinConfig(gameCfg);
            _initialized = true;
        }
    }
    void InitMidasCoinConfig(GameConfigCollection collection)
    {
        // The config array replaces the preallocated one, so the valid level range follows the
        // config's length.
        _midasCoinConfig = collection.MidasCoinConfigList;
    }
	void InitMidasConfig(GameConfigCollection collection){
		List<MidasConfig> tmpList = collection.MidasConfigList;
		int size = tmpList.Count;
		MidasConfig item = null;
		for(int i = 0; i < size; i++){
			item = tmpList[i];
			// A repeated times value overwrites the earlier entry.
			_midasConfigMap[item.times] = item;
		}
		// This takes the times of the last list entry, which is the largest count only if the
		// config is ordered by times.
		MAX_CONFIG_MIDAS_TIMES = item.times;
	}
	
	public MidasConfig GetMidasConfig(int times){
		MidasConfig info = null;
		_midasConfigMap.TryGetValue(times, out info);
		return info;
	}

    public int GetMidasCoin(int lv)
    {
        int value = 0;
        // Levels are 1-based: level 3 reads index 2. A level of 0, or one above the array length,
        // yields 0.
        if(lv > 0 && lv <= _midasCoinConfig.Length)
        {
            value = _midasCoinConfig[lv-1];
        }
        return value;
    }
}

public class MidasJsonData
{
    public List<MidasConfig> rules;
}

[Serializable]
public class MidasConfig
{
	public int times;
	public int gold;
}

public class MidasCoinJsonData
{
    public List<MidasCoinConfig> rules;
}

public class MidasCoinConfig
{
    public int lv;
    public int coin;
}
