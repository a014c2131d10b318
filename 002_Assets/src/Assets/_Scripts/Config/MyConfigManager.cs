/*
 * Loads the configuration tables on demand and caches them. GetCollection builds a package's typed
 * collection once through LoadCollection, which reads each table with Read and maps its JSON with
 * LitJson; GetGameConfig caches raw text the same way. ReadText is the one source for both: it
 * prefers a downloaded file under the persistent data path and otherwise falls back to the
 * packaged TextAsset, each under the current language's folder.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Hands out one typed collection per configuration package. Each table is a JSON file
/// (Resources/config/LANGUAGE/PACKAGE/TABLE.json) read into the *JsonData wrapper beside its record class.
/// A downloaded copy under the persistent data path takes the place of the packaged one.
/// </summary>
public class MyConfigManager : mySingleton<MyConfigManager>
{
    /// <summary>
    /// Keyed by package name; only non-null results are stored, so a failed load is tried again on
    /// the next call.
    /// </summary>
    Dictionary<string, object> _collections = new Dictionary<string, object>();
    /// <summary>
    /// Raw text keyed by the path below the language folder, kept until UnloadGameConfig drops it.
    /// </summary>
    Dictionary<string, string> _gameConfigs = new Dictionary<string, string>();

    public T GetCollection<T>(string name) where T : class
    {
        object collection;
        if (!_collections.TryGetValue(name, out collection))
        {
            collection = LoadCollection(name);
            if (collection != null)
                _collections[name] = collection;
        }
        // The cache is keyed by name only, so asking with the wrong T gives null even when the
        // collection is cached.
        return collection as T;
    }

    public string GetGameConfig(string name)
    {
        string text;
        if (!_gameConfigs.TryGetValue(name, out text))
        {
            text = ReadText(name);
            if (text != null)
                _gameConfigs[name] = text;
        }
        return text;
    }

    public void UnloadGameConfig(string name)
    {
        // The next GetGameConfig of this name reads the file again, which picks up a newer
        // download.
        _gameConfigs.Remove(name);
    }

    object LoadCollection(string name)
    {
        // Each case names a package and the tables read into it; a name no case matches falls
        // through to null.
        switch (name)
        {
            case "system":
                ResourceList resources = Read<ResourceList>(name, "resource");
                ServerErrorJSON errors = Read<ServerErrorJSON>(name, "server_error");
                // Here a missing table yields null, so nothing is cached and the next call tries
                // again.
                if (resources == null || errors == null)
                    return null;
                return new SystemConfigCollection { ResourceVersionList = resources.rules, SystemErrorList = errors.errors };
            case "attribute":
                return new AttributeConfigCollection
                {
                    AttrubuteNodeList = Read<AttributeJsonData>(name, "attribute").rules,
                    StrengthenNodeList = Read<StrengthenJsonData>(name, "strengthen").strengthens,
                    GoodsUpgradeConfigList = Read<GoodsUpgradeJSONData>(name, "goods_upgrade").rules,
                    SuitConfigList = Read<SuitConfigJsonData>(name, "suit").rules
                };
            case "goods":
                return new GoodsConfigCollection
                {
                    GoodsConfigList = Read<GoodsJsonData>(name, "goods").rules,
                    ComposeConfigList = Read<ComposeJsonData>(name, "compose").rules,
                    GoodsResolveConfigList = Read<GoodsResolveJsonData>(name, "resolve").rules
                };
            case "hero":
                return new HeroConfigCollection
                {
                    HeroConfigList = Read<HeroJsonData>(name, "hero").rules,
                    HeroGrowthConfigList = Read<HeroGrowthJsonData>(name, "growth").rules,
                    MonsterConfigList = Read<MonsterJsonData>(name, "monster").rules
                };
            case "charge":
                return new ChargeConfigCollection {
                    VipDescPool = Read<VipDescJsonData>(name, "vip_desc").rules.ToArray(),
                    VipConfigPool = Read<VipJsonData>(name, "vip").rules.ToArray(),
                    ChargeShopDataList = Read<ChargeShopJsonData>(name, "charge_shop").rules,
                    ChargeAccConfigList = Read<ChargeAccConfigJsonData>(name, "charge_acc").rules,
                    ChargeContConfigList = Read<ChargeContJsonData>(name, "charge_cont").rules,
                    GiftConfigList = Read<GiftConfigJsonData>(name, "gift").rules,
                };
            case "skill":
                return new SkillConfigCollection
                {
                    SkillConfigList = Read<SkillJsonData>(name, "skill").rules,
                    SkillLvConfigList = Read<SkillLvJsonData>(name, "skill_lv").rules
                };
            case "dungeon":
                return new DungeonConfigCollection {
                    DungeonList = Read<DungeonJsonData>(name, "dungeon").rules,
                    StageList = Read<BattleStageJsonData>(name, "stage").rules,
                    ChestList = Read<DungeonChestJsonData>(name, "chest").rules,
                };
            case "lucky_wheel":
                return new LuckyWheelConfigCollection {
                    LuckyConfig = Read<LuckyWheelConfigJsonData>(name, "lucky_wheel").rules,
                    LuckyAwardConfig = Read<LuckyWheelAwardConfigJsonData>(name, "lucky_wheel_award").rules,
                    LuckyStarConfig = Read<LuckyWheelStarConfigJsonData>(name, "lucky_wheel_star").rules,
                    DayLoginActivityConfig = Read<DayLoginActivityConfigJsonData>(name, "day_login").rules,
                    DayLoginDescConfig = Read<DayLoginDescConfigJsonData>(name, "day_login_desc").rules,
                    RankActivityConfig = Read<RankActivityConfigJsonData>(name, "rank_activity").rules,
                    GrowthConfig = Read<GrowthFundConfigJsonData>(name, "growth_fund").rules,
                    GrowthAwardConfig = Read<GrowthFundAwardConfigJsonData>(name, "growth_fund_award").rules,
                    MazeConfig = Read<MazeConfigJsonData>(name, "maze").rules,
                    MazeCellConfigList = Read<MazeCellConfigJsonData>(name, "maze_cell").rules,
                    MazeScoreAwardList = Read<MazeScoreAwardConfigJsonData>(name, "maze_score_award").rules,
                };
            case "robpit":
                return new RobpitConfigCollection {
                    CommonConfig = Read<RobpitConfigJsonData>(name, "robpit").rules,
                    AwardsConfig = Read<RobpitAwardsConfigJsonData>(name, "awards").rules,
                    AwardContentConfig = Read<RobpitAwardContentConfigJsonData>(name, "award_content").rules,
                };
            case "game":
                // MidasCoinConfigList keeps only each row's coin in row order, so index i is row
                // i's coin; GuildConfig and TutorialConfig are mapped as whole objects, not
                // through a rules list.
                return new GameConfigCollection {
                    SignConfigList = Read<SignJsonData>(name, "sign").rules,
                    SignTreasureConfigList = Read<SignTreasureJsonData>(name, "sign_treasure").rules,
                    LoginAwardConfigList = Read<LoginAwardConfigJsonData>(name, "login_award").rules,
                    MidasConfigList = Read<MidasJsonData>(name, "midas").rules,
                    MidasCoinConfigList = Read<MidasCoinJsonData>(name, "midas_coin").rules.ConvertAll(c => c.coin).ToArray(),
                    GuildConfig = Read<GuildConfig>(name, "guild"),
                    GuildGuardConfigList = Read<GuildGuardJsonData>(name, "guild_guard").rules,
                    GuildGuardGoldConfigList = Read<GuildGuardGoldJsonData>(name, "guild_guard_gold").rules,
                    ShopConfigList = Read<ShopJsonData>(name, "shop").rules,
                    FeatureConfigList = Read<FeatureJsonData>(name, "feature").rules,
                    ArenaRulesList = Read<ArenaJsonData>(name, "arena").rules,
                    TutorialConfig = Read<TutorialJsonData>(name, "tutorial"),
                };
        }
        return null;
    }

    T Read<T>(string package, string table) where T : class
    {
        // e.g. Read("game", "shop") asks ReadText for "game/shop".
        string text = ReadText(package + "/" + table);
        // A missing table gives null; otherwise LitJson maps the JSON onto T's fields.
        return text == null ? null : JsonMapper.ToObject<T>(text);
    }

    static string ReadText(string name)
    {
        // The downloaded candidate is persistentDataPath/config/LANGUAGE/name, matched below with
        // any extension.
        string downloaded = Path.Combine(Application.persistentDataPath, NativePath.Pkg_ConfigPath + name);
        string folder = Path.GetDirectoryName(downloaded);
        // The first file Directory.GetFiles returns for NAME.* is read; with no folder or no
        // match, the packaged table is used.
        if (Directory.Exists(folder))
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(downloaded) + ".*"))
                return File.ReadAllText(file);
        // Resources.Load takes the path without its extension, so the packaged TABLE.json loads as
        // a TextAsset, or as null when absent.
        TextAsset asset = Resources.Load(NativePath.Pkg_ConfigPath + name) as TextAsset;
        return asset == null ? null : asset.text;
    }
}

public class SystemConfigCollection
{
    public List<ResourceData> ResourceVersionList;
    public ServerErrorConfig[] SystemErrorList;
}

/// <summary>
/// Filled by the "game" case of LoadCollection.
/// </summary>
public class GameConfigCollection
{
    public List<SignConfig> SignConfigList;
    public List<SignTreasureConfig> SignTreasureConfigList;
    public List<LoginAwardConfig> LoginAwardConfigList;
    public List<MidasConfig> MidasConfigList;
    /// <summary>The midas coins by level (rows of midas_coin in level order).</summary>
    public int[] MidasCoinConfigList;
    public GuildConfig GuildConfig;
    public List<GuildGuardConfig> GuildGuardConfigList;
    public List<GuildGuardGoldConfig> GuildGuardGoldConfigList;
    public List<ShopConfig> ShopConfigList;
    public List<FeatureConfig> FeatureConfigList;
    public ArenaRules ArenaRulesList;
    public TutorialJsonData TutorialConfig;
}
