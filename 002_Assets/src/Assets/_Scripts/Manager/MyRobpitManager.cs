/*
 * Loads robpit config once from the "robpit" collection. It builds common settings, a tree-by-pit
 * grid of award ids, and award contents reached through a grid indexed by (award_id, award_level).
 * It tracks the challenge cooldown: SetTime stamps the last fight, and CheckFight and getCD
 * compare elapsed server time with challenge_cd minutes to set IsFight. setChallenge stores a
 * successful challenge reply with its seed and time, or shows the server notice on failure.
 * GetDefenderHeroes turns hero ids into display data and sums their battle force.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyRobpitManager : mySingleton<MyRobpitManager>
{
    private bool _Initialized = false;
    /// <summary>
    /// The grid is fixed at 4 by 16, so tree_id must be 0..3 and pit_id 0..15, or the assignment
    /// throws IndexOutOfRangeException.
    /// </summary>
    private int[,] awardsConfig = new int[4,16];
	private int[,] key;
    private RobpitCommonConfig robpitConfig = new RobpitCommonConfig();
	private Dictionary<int, RobpitAwardContentConfig> awardContentConfig = new Dictionary<int, RobpitAwardContentConfig>();

    public int[,] AwardsConfig
    {
        get
        {
            return awardsConfig;
        }
    }

    public RobpitCommonConfig RobpitConfig
    {
        get
        {
            return robpitConfig;
        }
    }
	
	public proto.m_robpit_challenge_toc robpitMess;

	private bool isFight = false;
	private int seed = 0;
	private int challenge_time = 0;
	private int lastFightTime = 0;
	
	public bool IsFight
    {
        get
        {
            return isFight;
        }
        set
        {
            isFight = value;
        }
    }

    public void Initialize()
    {
        if (!_Initialized)
        {
            RobpitConfigCollection robpitCfgs = MyConfigManager.Instance.GetCollection<RobpitConfigCollection>("robpit");
            InitCommonConfig(robpitCfgs);
            InitAwardsConfigList(robpitCfgs);
			InitAwardsContentConfigList(robpitCfgs);
            _Initialized = true; 
        }
    }
    void InitAwardsContentConfigList(RobpitConfigCollection collection)
    {
		// The lookup grid is sized from the last entry, so that entry must carry the largest
		// award_id and award_level. The list must also be non-empty.
		RobpitAwardContentConfig last = collection.AwardContentConfig[collection.AwardContentConfig.Count - 1];
		key = new int[last.award_id + 1, last.award_level + 1];
        int index = 0;
		foreach (RobpitAwardContentConfig item in collection.AwardContentConfig)
		{
			// Each pair maps to its position in the list, and awardContentConfig uses the same
			// positions as keys. Pairs absent from config keep the default 0 and so resolve to the
			// first entry.
			key[item.award_id, item.award_level] = index;
			awardContentConfig[index] = item;
			index ++;
		}
    }
    void InitAwardsConfigList(RobpitConfigCollection collection)
    {
		foreach (RobpitAwardsConfig item in collection.AwardsConfig)
		{
			awardsConfig[item.tree_id, item.pit_id] = item.award_id;
		}
    }
    void InitCommonConfig(RobpitConfigCollection collection)
    {
		robpitConfig = collection.CommonConfig;
    }
	public RobpitAwardContentConfig GetAwardContent(int award_id, int award_level)
	{
		// A pair outside the grid's bounds throws instead of returning null.
		return awardContentConfig[key[award_id,award_level]];
	}
	
	public void CheckFight(){
		// challenge_cd is in minutes. Example: cd 5 gives 300 s, so an elapsed time of 301 sets
		// IsFight true and 300 leaves it false.
		if(ServerTime.Time - lastFightTime > robpitConfig.challenge_cd * 60){
			isFight = true;
		}else{
			isFight = false;
		}
	}
	
	#region fight
	
	public List<IGridDataHolder > GetDefenderHeroes(int[] hero_ids, out int score){
		List<IGridDataHolder> list = new List<IGridDataHolder>();
		score = 0;
		int size = hero_ids.Length;
		for(int i=0;i<size;i++){
			int tid = 0;
			// Ids of 0 or below are skipped. Unknown heroes are skipped too and add nothing to
			// score.
			if((tid = hero_ids[i]) > 0){
				HeroInfo info = MyHeroManager.Instance.getHeroInfo(tid);
				if(info != null){
					score += info.heroData.battle_force;
					list.Add(new HeroBaseData() { color = (HeroColor)info.heroData.color
						, id = info.heroData.id
						, config = info.heroConfig
						, level = info.heroData.level
						, star = info.heroData.star
						, tid = info.heroData.hero_tid});
				}
				
			}
		}
		// The returned order is the reverse of hero_ids.
		list.Reverse();
		return list;
	}
	
    public void setChallenge(proto.m_robpit_challenge_toc message){
		if(message.result == (int)proto.ResultTips.succeed){
			// The cooldown is checked against the previous fight time; lastFightTime only moves
			// when SetTime is called.
			CheckFight();
			challenge_time = message.challenge_time;
			seed = message.seed;
			robpitMess = message;
		}else{
			isFight = false;
			mySingleton<MyUIManager>.Instance.UI_TextTint.Show( MyLanguageManager.Instance.GetServerNotice(message.result) );
			Debug.Log("协议" + message.result + MyLanguageManager.Instance.GetServerNotice(message.result));
		}
    }
	
	public int getCD(){
		if(ServerTime.Time - lastFightTime < robpitConfig.challenge_cd * 60){
			isFight = false;
			// Returns the seconds remaining. Example: last fight 1000, cd 5, now 1100 gives 1000 +
			// 300 - 1100 = 200.
			return lastFightTime + robpitConfig.challenge_cd * 60 - ServerTime.Time;
		}else{
			isFight = true;
			return 0;
		}
	}
	
	public void SetTime(){
		lastFightTime = ServerTime.Time;
	}
	
	public string getTreeType(int tree_id){
		string str = string.Empty;
		// Only tree ids 1 to 3 have text; any other id gives an empty string.
		if(tree_id == 1){
			str = MyLanguageManager.Instance.GetSysText("robpit_exp");
		}else if(tree_id == 2){
			str = MyLanguageManager.Instance.GetSysText("robpit_gold");
		}else if(tree_id == 3){
			str = MyLanguageManager.Instance.GetSysText("robpit_gem");
		}
		return str;
	}
	
	public int getSum(){
		// Multiplication and addition bind tighter than XOR, so this is (challenge_time + id*7) ^
		// (seed + id*13). Example: time 10, id 2, seed 5 gives 24 ^ 31 = 7.
		return challenge_time + mySingleton<PlayerInfo>.Instance.id  * 7 ^ seed + mySingleton<PlayerInfo>.Instance.id * 13;
	}
	#endregion
}

[System.Serializable]
public class RobpitCommonConfig{
	public int level;
	public int max_time;
	public int award_time;
	public int challenge_cd;
	public int challenge_timeout;
}
[System.Serializable]
public class RobpitAwardContentConfig{
	public int award_id;
	public int award_level;
	public int award_type;
	public double award_num_per_unit;
}
[System.Serializable]
public class RobpitAwardsConfig{
	public int tree_id;
	public int pit_id;
	public int award_id;
}

public class RobpitConfigJsonData
{
    public RobpitCommonConfig rules;
}
public class RobpitAwardContentConfigJsonData{
	public List<RobpitAwardContentConfig> rules;
}
public class RobpitAwardsConfigJsonData
{
    public List<RobpitAwardsConfig> rules;
}

public class RobpitConfigCollection
{
    public RobpitCommonConfig CommonConfig;
    public List<RobpitAwardsConfig> AwardsConfig;
    public List<RobpitAwardContentConfig> AwardContentConfig;
}
