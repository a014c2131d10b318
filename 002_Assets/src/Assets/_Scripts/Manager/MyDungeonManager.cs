/*
 * Indexes the "dungeon" config collection and works out, from the player's progress, whether each
 * chest is Locked, Current or Passed. Initialize must run before any lookup. It maps stages and
 * dungeons by id, gives all dungeons of one chapter a shared DungeonChapterState, and links each
 * chest to its dungeon records. The server's passed dungeons replace one id list, and opened
 * chests replace or extend another. After every such change, UpdateChestStates recomputes the
 * state of every chest.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 副本: the dungeon tables (dungeons, battle stages, chests) and the player's progress: the dungeons passed and the
/// chests opened, from which each chest is locked, claimable (Current) or claimed (Passed).
/// </summary>
public class MyDungeonManager : mySingleton<MyDungeonManager>
{
    Dictionary<int, DungeonState> _dungeons = new Dictionary<int, DungeonState>();
    Dictionary<int, BattleStage> _stages = new Dictionary<int, BattleStage>();
    Dictionary<int, DungeonChestState> _chests = new Dictionary<int, DungeonChestState>();
    List<int> _passed = new List<int>();
    List<int> _opened = new List<int>();

    public void Initialize()
    {
        DungeonConfigCollection configs = MyConfigManager.Instance.GetCollection<DungeonConfigCollection>("dungeon");
        // A duplicate stage id keeps the last row of the table.
        configs.StageList.ForEach(stage => _stages[stage.id] = stage);
        Dictionary<int, DungeonChapterState> chapters = new Dictionary<int, DungeonChapterState>();
        foreach (DungeonInfo info in configs.DungeonList)
        {
            // All dungeons of one chapter share a single DungeonChapterState instance, so a chest
            // filed through any of them is seen from all of them.
            if (!chapters.ContainsKey(info.chapter))
                chapters[info.chapter] = new DungeonChapterState();
            _dungeons[info.id] = new DungeonState { dungeonConfig = info, Chapter = new KeyValuePair<int, DungeonChapterState>(info.chapter, chapters[info.chapter]) };
        }
        foreach (DungeonChestConfig config in configs.ChestList)
        {
            // Every id in the chest's dungeons must be a known dungeon, because the dictionary
            // indexer is used. The array must also hold at least one id, since the next line reads
            // element 0.
            DungeonChestState chest = new DungeonChestState { config = config, dungeons = new List<int>(config.dungeons).ConvertAll(id => _dungeons[id]) };
            // The chest is filed only under the chapter of its first dungeon.
            chest.dungeons[0].Chapter.Value.ChestStates[config.id] = chest;
            _chests[config.id] = chest;
        }
    }

    public DungeonInfo GetDungeonInfo(int id)
    {
        DungeonState state;
        return _dungeons.TryGetValue(id, out state) ? state.dungeonConfig : null;
    }

    public BattleStage GetBattleStage(int stageId)
    {
        BattleStage stage;
        _stages.TryGetValue(stageId, out stage);
        return stage;
    }

    public string[] GetMonList(int stageId)
    {
        // mon_list is comma-separated, so "101,102" gives two entries. Items are not trimmed, so
        // spaces stay in them.
        return GetBattleStage(stageId).mon_list.Split(",".ToCharArray());
    }

    public DungeonChestState GetChestState(int id)
    {
        DungeonChestState chest;
        _chests.TryGetValue(id, out chest);
        return chest;
    }

    /// <summary>The chests of the dungeons of that battle type, in table order.</summary>
    public List<DungeonChestState> GetChestStates(BattleType type)
    {
        List<DungeonChestState> list = new List<DungeonChestState>(_chests.Values);
        // A chest counts for the battle type of its first dungeon only.
        return list.FindAll(chest => chest.dungeons[0].dungeonConfig.type == type);
    }

    /// <summary>The dungeons that drop the goods.</summary>
    public List<DungeonState> GetDropQuery(int goodsTid)
    {
        // Scans every dungeon. A dungeon whose drops hold the id more than once is still returned
        // once.
        return new List<DungeonState>(_dungeons.Values).FindAll(state => Array.IndexOf(state.dungeonConfig.drops, goodsTid) >= 0);
    }

    public void SetPassedDungeons(List<proto.t_dungeon_state> states)
    {
        // Replaces the passed list rather than merging into it, so each call must carry the full
        // set of passed dungeons.
        _passed = states.ConvertAll(state => state.dungeon_id);
        UpdateChestStates();
    }

    public void SetOpenedChests(List<int> ids)
    {
        // Copied, so later OpenChest additions never touch the caller's list.
        _opened = new List<int>(ids);
        UpdateChestStates();
    }

    public void OpenChest(int id)
    {
        // There is no duplicate check, but adding an id twice does not change the resulting state.
        _opened.Add(id);
        UpdateChestStates();
    }

    void UpdateChestStates()
    {
        foreach (DungeonChestState chest in _chests.Values)
        {
            // Opened wins over passed. Example for a chest over dungeons 1 and 2: passed [1] gives
            // Locked, passed [1,2] gives Current, and after OpenChest adds its id it becomes
            // Passed.
            if (_opened.Contains(chest.config.id))
                chest.state = UIDungeonChapterNodeState.Passed;
            else if (chest.dungeons.TrueForAll(dungeon => _passed.Contains(dungeon.dungeonConfig.id)))
                chest.state = UIDungeonChapterNodeState.Current;
            else
                chest.state = UIDungeonChapterNodeState.Locked;
        }
    }
}

// 章节节点（宝箱）的状态: Current = can be claimed now
public enum UIDungeonChapterNodeState
{
    Locked,
    Current,
    Passed,
}

public class DungeonState
{
    public DungeonInfo dungeonConfig;
    /// <summary>
    /// Pairs the chapter id with the state object shared by every dungeon of that chapter.
    /// </summary>
    public KeyValuePair<int, DungeonChapterState> Chapter;     // the chapter's id and state
}

public class DungeonChapterState
{
    public Dictionary<int, DungeonChestState> ChestStates = new Dictionary<int, DungeonChestState>();
}

public class DungeonChestState
{
    public UIDungeonChapterNodeState state;
    public DungeonChestConfig config;
    /// <summary>
    /// Kept in the order of the config's dungeons array; the first entry decides the chest's
    /// chapter and battle type.
    /// </summary>
    public List<DungeonState> dungeons;
}

public class DungeonConfigCollection
{
    public List<DungeonInfo> DungeonList;
    public List<BattleStage> StageList;
    public List<DungeonChestConfig> ChestList;
}

[Serializable]
public class DungeonInfo
{
    public int id;
    public string name;
    public string desc;
    public int icon;
    public BattleType type;
    public int chapter;
    public int[] stages;
    public int team_exp;
    public int power;
    /// <summary>
    /// Starts as an empty array, so Array.IndexOf in GetDropQuery finds nothing instead of
    /// receiving null when the row sets no drops.
    /// </summary>
    public int[] drops = new int[0];    // 掉落的物品
}

[Serializable]
public class BattleStage
{
    public int id;
    public string mon_list;
    public int scene;
}

[Serializable]
public class DungeonChestConfig
{
    public int id;
    public int[] dungeons;
    public int[] goods_tid;
    public int[] goods_num;
}

public class DungeonJsonData
{
    public List<DungeonInfo> rules;
}

public class BattleStageJsonData
{
    public List<BattleStage> rules;
}

public class DungeonChestJsonData
{
    public List<DungeonChestConfig> rules;
}
