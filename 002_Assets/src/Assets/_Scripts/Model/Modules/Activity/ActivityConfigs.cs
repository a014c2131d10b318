/*
 * Serializable data classes for the "lucky_wheel" configuration. Each config type has a JsonData
 * wrapper whose rules field holds one object or a list of them. LuckyWheelConfigCollection gathers
 * the parsed results, and MyActivityManage.Initialize stores or indexes them into dictionaries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LuckyWheelConfig
{
	public int[] cost;

	public int times_limit;

	public int free_times;
}
public class LuckyWheelConfigJsonData
{
	public LuckyWheelConfig rules;
}
[Serializable]
public class LuckyWheelAwardConfig
{
	/// <summary>
	/// Key of MyActivityManage.AwardListConfig, so positions must be unique.
	/// </summary>
	public int pos;

	public int goods_tid;

	public int goods_num;
}
public class LuckyWheelAwardConfigJsonData
{
	public List<LuckyWheelAwardConfig> rules;
}
[Serializable]
public class LuckyWheelStarConfig
{
	/// <summary>
	/// Key of StarListConfig; must be unique.
	/// </summary>
	public int id;

	public int star;

	public int[] goods_tid;

	public int[] goods_num;
}
public class LuckyWheelStarConfigJsonData
{
	public List<LuckyWheelStarConfig> rules;
}
[Serializable]
public class DayLoginActivityConfig
{
	/// <summary>
	/// Key of DayLoginConfig; one row per day value.
	/// </summary>
	public int day;

	public int gold;

	public int[] goods_tid;

	public int[] goods_num;

	public int price_org;

	public int price_now;
}
public class DayLoginActivityConfigJsonData
{
	public List<DayLoginActivityConfig> rules;
}
[Serializable]
public class DayLoginDescConfig
{
	/// <summary>
	/// Key of DayGoodsDescConfig; must be unique.
	/// </summary>
	public int id;

	public string desc;
}
public class DayLoginDescConfigJsonData
{
	public List<DayLoginDescConfig> rules;
}
[Serializable]
public class RankActivityConfig
{
	/// <summary>
	/// Key inside the RankConfig bucket of its activity_id; it needs to be unique only within one
	/// activity.
	/// </summary>
	public int award_id;

	/// <summary>
	/// MyActivityManage keeps only 1, 2 and 3; rows with other values are dropped.
	/// </summary>
	public int activity_id;

	public int from;

	public int to;

	public int[] goods_tid;

	public int[] goods_num;
}
public class RankActivityConfigJsonData
{
	public List<RankActivityConfig> rules;
}
[Serializable]
public class GrowthFundConfig
{
	public int gold;

	public int min_level;

	public int max_level;
}
public class GrowthFundConfigJsonData
{
	public GrowthFundConfig rules;
}
[Serializable]
public class GrowthFundAwardConfig
{
	/// <summary>
	/// Key of GrowthAwardList; must be unique.
	/// </summary>
	public int award_id;

	public int level;

	public int gold;
}
public class GrowthFundAwardConfigJsonData
{
	public List<GrowthFundAwardConfig> rules;
}
[Serializable]
public class MazeConfig
{
	public int open_level;

	public int roll_times_buy_gold;

	public int battle_fail_times_buy_gold;
}
public class MazeConfigJsonData
{
	public MazeConfig rules;
}
[Serializable]
public class MazeCellConfig
{
	/// <summary>
	/// Key of MazeCellListConfig; one row per position.
	/// </summary>
	public int pos;

	public string name;

	public int type;

	public int arg;

	public int score;

	public string tips;
}
public class MazeCellConfigJsonData
{
	public List<MazeCellConfig> rules;
}
[Serializable]
public class MazeScoreAwardConfig
{
	/// <summary>
	/// Key of MazeScoreAwardList; must be unique.
	/// </summary>
	public int award_id;

	public int score;

	public int[] goods_tid;

	public int[] goods_num;
}
public class MazeScoreAwardConfigJsonData
{
	public List<MazeScoreAwardConfig> rules;
}
/// <summary>The "lucky_wheel" configuration package: lucky wheel, day login, rank activities, growth fund and maze.</summary>
public class LuckyWheelConfigCollection
{
	public LuckyWheelConfig LuckyConfig;
	public List<LuckyWheelAwardConfig> LuckyAwardConfig;
	public List<LuckyWheelStarConfig> LuckyStarConfig;
	public List<DayLoginActivityConfig> DayLoginActivityConfig;
	public List<DayLoginDescConfig> DayLoginDescConfig;
	public List<RankActivityConfig> RankActivityConfig;
	public GrowthFundConfig GrowthConfig;
	public List<GrowthFundAwardConfig> GrowthAwardConfig;
	public MazeConfig MazeConfig;
	public List<MazeCellConfig> MazeCellConfigList;
	public List<MazeScoreAwardConfig> MazeScoreAwardList;
}
