/*
 * Keeps the player's arena state from the server and derives from it, with the arena rules in the
 * "game" config, whether a challenge is available, the attempts left, the rank and the reset
 * costs. SetArenaState stores a new state and re-reads the rules, because the cooldown depends on
 * VIP level. SetDirty marks the state stale, and the next getter then asks arenaController for
 * fresh arena info. GetChallengeTarget uses up targets held in the state and asks for a new set
 * when too few remain.
 */
using proto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyArenaManager : mySingleton<MyArenaManager>
{
	/// <summary>
	/// Cooldown added to last_challenge_time; it is 0 when the player's VIP config has a nonzero
	/// reset_arena_cd_times.
	/// </summary>
	public int CHALLENGE_INTERVAL;

	public int MAX_CHALLENGE_TIMES;

	public int[] CHALLENGE_TIME_RESETCOST;

	public int[] CHALLENGE_TIMES_RESETCOST;

	private t_arena_state _arenaState;

	public bool Challenged;

	private bool _arena_dirty;

	public int NextChallengeTime
	{
		get
		{
			CheckArenaDirty();
			int nextTime = 0;
			if (_arenaState != null)
			{
				VipConfig vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
				// With the VIP cooldown reset, the next time equals the last challenge time;
				// otherwise, for example, last 1000 and interval 600 give 1600.
				nextTime = ((vipConfig != null && vipConfig.reset_arena_cd_times != 0) ? _arenaState.last_challenge_time : (_arenaState.last_challenge_time + CHALLENGE_INTERVAL));
			}
			return nextTime;
		}
	}

	public bool ChallengeAvailable
	{
		get
		{
			CheckArenaDirty();
			// True strictly after NextChallengeTime and while times is below the limit: with next
			// 1600, time 1600 is refused and 1601 is accepted.
			return _arenaState != null && ServerTime.Time - NextChallengeTime > 0 && MAX_CHALLENGE_TIMES > _arenaState.times;
		}
	}

	public int TimesLeft
	{
		get
		{
			CheckArenaDirty();
			return (_arenaState != null) ? (MAX_CHALLENGE_TIMES - _arenaState.times) : 0;
		}
	}

	public int Rank
	{
		get
		{
			CheckArenaDirty();
			return (_arenaState != null) ? _arenaState.rank : 999;
		}
	}

	public void Initialize()
	{
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		if (collection != null)
		{
			VipConfig vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
			CHALLENGE_INTERVAL = ((vipConfig != null && vipConfig.reset_arena_cd_times != 0) ? 0 : collection.ArenaRulesList.challenge_cd);
			MAX_CHALLENGE_TIMES = collection.ArenaRulesList.challenge_times;
			CHALLENGE_TIME_RESETCOST = collection.ArenaRulesList.challenge_time_reset_cost;
			CHALLENGE_TIMES_RESETCOST = collection.ArenaRulesList.challenge_times_reset_cost;
		}
	}

	public void SetArenaState(t_arena_state arena_state)
	{
		_arenaState = arena_state;
		// Re-reads the rules so CHALLENGE_INTERVAL matches the current VIP level; the dirty flag
		// is cleared because the state is now fresh.
		Initialize();
		_arena_dirty = false;
	}

	public int GetTimesResetCost()
	{
		CheckArenaDirty();
		if (_arenaState == null)
		{
			return 0;
		}
		int challenge_times_reset_times = _arenaState.challenge_times_reset_times;
		int count = CHALLENGE_TIMES_RESETCOST.Length;
		// The index is clamped to the last entry, so resets beyond the table keep its final price:
		// costs {10, 20, 50} and 5 resets give 50. The table needs at least one entry.
		return CHALLENGE_TIMES_RESETCOST[(challenge_times_reset_times >= count) ? (count - 1) : challenge_times_reset_times];
	}

	public int GetTimeResetCost()
	{
		CheckArenaDirty();
		if (_arenaState == null)
		{
			return 0;
		}
		int challenge_time_reset_times = _arenaState.challenge_time_reset_times;
		int count = CHALLENGE_TIME_RESETCOST.Length;
		// Same clamping as GetTimesResetCost, applied to the cooldown reset table.
		return CHALLENGE_TIME_RESETCOST[(challenge_time_reset_times >= count) ? (count - 1) : challenge_time_reset_times];
	}

	public void SetDefender(List<int> heroes)
	{
		if (_arenaState != null)
		{
			_arenaState.defend_hero_ids.Clear();
			heroes.ForEach(delegate(int id)
			{
				_arenaState.defend_hero_ids.Add(id);
			});
		}
		// The formation is set even when no arena state is held.
		mySingleton<MyHeroManager>.Instance.SetHeroFormation(BattleType.ArenaDefend, heroes.ToArray());
	}

	public List<IGridDataHolder> GetDefenderHeroes(out int score)
	{
		CheckArenaDirty();
		List<IGridDataHolder> list = new List<IGridDataHolder>();
		score = 0;
		if (_arenaState != null)
		{
			int count = _arenaState.defend_hero_ids.Count;
			// Fills five slots: a missing or non-positive id gives a null slot, while a positive
			// id whose hero is not found adds nothing, so the list can be shorter than five. Score
			// sums battle_force over the heroes found.
			for (int i = 0; i < 5; i++)
			{
				int heroId = 0;
				if (i < count && (heroId = _arenaState.defend_hero_ids[i]) > 0)
				{
					HeroInfo heroInfo = mySingleton<MyHeroManager>.Instance.getHeroInfo(heroId);
					if (heroInfo != null)
					{
						score += heroInfo.heroData.battle_force;
						list.Add(heroInfo);
					}
				}
				else
				{
					list.Add(null);
				}
			}
		}
		return list;
	}

	public List<IGridDataHolder> GetChallengeTarget(int count)
	{
		CheckArenaDirty();
		List<IGridDataHolder> list = null;
		if (_arenaState == null)
		{
			return list;
		}
		// With too few targets it only asks for a new set and returns null.
		if (count > _arenaState.arena_targets.Count)
		{
			mySingleton<MyNetManager>.Instance.arenaController.ChangeTarget();
			return list;
		}
		list = new List<IGridDataHolder>();
		// Takes targets from the front and removes them from the state, so each is handed out
		// once: with 5 targets and count 3, the first three are returned and two remain.
		while (list.Count < count)
		{
			list.Add(new UIArenaTargetData
			{
				data = _arenaState.arena_targets[0]
			});
			_arenaState.arena_targets.RemoveAt(0);
		}
		return list;
	}

	private void CheckArenaDirty()
	{
		if (_arena_dirty)
		{
			// Only sends the request; the getter that called this keeps reading the current
			// _arenaState, which changes when SetArenaState is called.
			mySingleton<MyNetManager>.Instance.arenaController.GetArenaInfo();
			_arena_dirty = false;
		}
	}

	public void SetDirty()
	{
		_arena_dirty = true;
	}

	public void InitTrackDetectors()
	{
	}
}
