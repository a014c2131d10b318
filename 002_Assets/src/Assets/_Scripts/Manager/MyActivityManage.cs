/*
 * Loads the "lucky_wheel" configuration package once and indexes its rows into dictionaries for
 * the lucky wheel, day login, rank activities, growth fund and maze. It also holds the flags that
 * say whether each activity point is lit. InitTrackDetector hands MyTrackPointManager one callback
 * per point type, and each callback only reads those flags. Initialize must run before any
 * dictionary is read; until then the dictionaries stay empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto;

public class MyActivityManage : mySingleton<MyActivityManage>
{
	/// <summary>
	/// Set only after every Init step has run, so a second Initialize call does nothing and does
	/// not re-add keys that Dictionary.Add would reject with an ArgumentException.
	/// </summary>
	private bool _Initialized;

	public LuckyWheelConfig MyLuckWheelConfig;

	public Dictionary<int, LuckyWheelAwardConfig> AwardListConfig;

	public Dictionary<int, LuckyWheelStarConfig> StarListConfig;

	public Dictionary<int, DayLoginActivityConfig> DayLoginConfig;

	public Dictionary<int, DayLoginDescConfig> DayGoodsDescConfig;

	/// <summary>
	/// The outer key is activity_id (1, 2 or 3) and the inner key is award_id;
	/// InitRankActivityConfig fills it.
	/// </summary>
	public Dictionary<int, Dictionary<int, RankActivityConfig>> RankConfig;

	public GrowthFundConfig GrowthConfig;

	public Dictionary<int, GrowthFundAwardConfig> GrowthAwardList;

	public RankActivityItemData _RankActivityItemData;

	/// <summary>
	/// Four flags; DetectActivities reports true when any of them is true, and nothing in this
	/// class sets them.
	/// </summary>
	public List<bool> ActivityPoint;

	public bool GrowthFundGeting;

	public bool UpLevel;

	public MazeConfig MazeConfig;

	public Dictionary<int, MazeCellConfig> MazeCellListConfig;

	public Dictionary<int, MazeScoreAwardConfig> MazeScoreAwardList;

	public int MazeSeed;

	public int MazeTime;

	public m_maze_battle_result_toc SaveMazeBettleResult;

	public bool SaveMazeBettle;

	public bool PointDayLogin
	{
		get;
		set;
	}

	public bool OpenDayLogin
	{
		get;
		set;
	}

	public bool OpenLucky
	{
		get;
		set;
	}

	public bool OpenMaze
	{
		get;
		set;
	}

	/// <summary>
	/// Starts with empty objects and dictionaries, so reads before Initialize find no entries
	/// rather than null; Initialize later replaces the single-object configs with the collection's
	/// instances.
	/// </summary>
	public MyActivityManage()
	{
		MyLuckWheelConfig = new LuckyWheelConfig();
		AwardListConfig = new Dictionary<int, LuckyWheelAwardConfig>();
		StarListConfig = new Dictionary<int, LuckyWheelStarConfig>();
		DayLoginConfig = new Dictionary<int, DayLoginActivityConfig>();
		DayGoodsDescConfig = new Dictionary<int, DayLoginDescConfig>();
		RankConfig = new Dictionary<int, Dictionary<int, RankActivityConfig>>();
		GrowthConfig = new GrowthFundConfig();
		GrowthAwardList = new Dictionary<int, GrowthFundAwardConfig>();
		ActivityPoint = new List<bool> { false, false, false, false };
		MazeConfig = new MazeConfig();
		MazeCellListConfig = new Dictionary<int, MazeCellConfig>();
		MazeScoreAwardList = new Dictionary<int, MazeScoreAwardConfig>();
	}

	public void Initialize()
	{
		if (!_Initialized)
		{
			// Every Init step reads this one collection; a duplicate key within any list makes
			// Dictionary.Add throw, and Initialize then stops before _Initialized is set.
			LuckyWheelConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<LuckyWheelConfigCollection>("lucky_wheel");
			InitCommonConfig(collection);
			InitAwardConfig(collection);
			InitStarConfig(collection);
			InitDayLoginConfig(collection);
			InitRankActivityConfig(collection);
			InitDayLoginDescConfig(collection);
			InitGrowthFundConfig(collection);
			InitGrowthFundAwardConfig(collection);
			InitMazeConfig(collection);
			InitMazeCellConfig(collection);
			InitMazeScoreAwardConfig(collection);
			_Initialized = true;
		}
	}

	private void InitMazeScoreAwardConfig(LuckyWheelConfigCollection collection)
	{
		foreach (MazeScoreAwardConfig maze in collection.MazeScoreAwardList)
		{
			MazeScoreAwardList.Add(maze.award_id, maze);
		}
	}

	private void InitMazeCellConfig(LuckyWheelConfigCollection collection)
	{
		foreach (MazeCellConfig config in collection.MazeCellConfigList)
		{
			MazeCellListConfig.Add(config.pos, config);
		}
	}

	private void InitMazeConfig(LuckyWheelConfigCollection collection)
	{
		MazeConfig = collection.MazeConfig;
	}

	private void InitGrowthFundAwardConfig(LuckyWheelConfigCollection collection)
	{
		foreach (GrowthFundAwardConfig award in collection.GrowthAwardConfig)
		{
			GrowthAwardList.Add(award.award_id, award);
		}
	}

	private void InitGrowthFundConfig(LuckyWheelConfigCollection collection)
	{
		GrowthConfig = collection.GrowthConfig;
	}

	private void InitDayLoginDescConfig(LuckyWheelConfigCollection collection)
	{
		foreach (DayLoginDescConfig dayGoodsConfig in collection.DayLoginDescConfig)
		{
			DayGoodsDescConfig.Add(dayGoodsConfig.id, dayGoodsConfig);
		}
	}

	/// <summary>
	/// Each callback only reads state held here, so a point changes when the matching flag or an
	/// ActivityPoint entry changes.
	/// </summary>
	public void InitTrackDetector()
	{
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.Activity, DetectActivities);
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.Lucky, CheackLucky);
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.DayLogin, CheackDayLogin);
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.DayLoginPoint, CheackDayLoginPoint);
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.Maze, CheackMaze);
	}

	/// <summary>
	/// The detectors ignore param and return the flag for their point type.
	/// </summary>
	private bool CheackMaze(int param = 0)
	{
		return OpenMaze;
	}

	private bool CheackDayLoginPoint(int param = 0)
	{
		return PointDayLogin;
	}

	private bool CheackDayLogin(int param = 0)
	{
		return OpenDayLogin;
	}

	private bool CheackLucky(int param = 0)
	{
		return OpenLucky;
	}

	private bool DetectActivities(int param = 0)
	{
		// A detected first charge is enough; the ActivityPoint flags are checked only when it is
		// false.
		bool detected = mySingleton<MyChargeManager>.Instance.DetectFirstCharge(0);
		if (!detected && ActivityPoint.Contains(true))
		{
			detected = true;
		}
		return detected;
	}

	/// <summary>
	/// Sorts rows into buckets by activity_id and drops rows with any other id. Example: rows
	/// (activity 2, award 5) and (activity 4, award 1) give RankConfig[2] = {5: row}, and the
	/// second row is dropped.
	/// </summary>
	private void InitRankActivityConfig(LuckyWheelConfigCollection collection)
	{
		Dictionary<int, RankActivityConfig> awards1 = new Dictionary<int, RankActivityConfig>();
		Dictionary<int, RankActivityConfig> awards2 = new Dictionary<int, RankActivityConfig>();
		Dictionary<int, RankActivityConfig> awards3 = new Dictionary<int, RankActivityConfig>();
		foreach (RankActivityConfig rankActivity in collection.RankActivityConfig)
		{
			var activity_id = rankActivity.activity_id;
			if (activity_id == 1)
			{
				awards1.Add(rankActivity.award_id, rankActivity);
			}
			else if (activity_id == 2)
			{
				awards2.Add(rankActivity.award_id, rankActivity);
			}
			else if (activity_id == 3)
			{
				awards3.Add(rankActivity.award_id, rankActivity);
			}
		}
		// All three keys are added even when a bucket is empty, so lookups of RankConfig[1], [2]
		// and [3] succeed after Initialize.
		RankConfig.Add(1, awards1);
		RankConfig.Add(2, awards2);
		RankConfig.Add(3, awards3);
	}

	private void InitDayLoginConfig(LuckyWheelConfigCollection collection)
	{
		foreach (DayLoginActivityConfig dayLogin in collection.DayLoginActivityConfig)
		{
			DayLoginConfig.Add(dayLogin.day, dayLogin);
		}
	}

	private void InitStarConfig(LuckyWheelConfigCollection collection)
	{
		foreach (LuckyWheelStarConfig luckyStar in collection.LuckyStarConfig)
		{
			StarListConfig.Add(luckyStar.id, luckyStar);
		}
	}

	private void InitAwardConfig(LuckyWheelConfigCollection collection)
	{
		foreach (LuckyWheelAwardConfig luckyAward in collection.LuckyAwardConfig)
		{
			AwardListConfig.Add(luckyAward.pos, luckyAward);
		}
	}

	private void InitCommonConfig(LuckyWheelConfigCollection collection)
	{
		MyLuckWheelConfig = collection.LuckyConfig;
	}
}
