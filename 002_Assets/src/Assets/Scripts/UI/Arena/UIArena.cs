/*
 * Drives the arena main panel. UpdateArenaState runs on activation and from the cooldown counter's
 * callback. It ensures a defense line exists, shows rank, defenders and score, and refreshes
 * challenge targets when needed. It also switches between the ready, cooldown and out-of-tries
 * views. Buttons open related panels or confirm paid resets through message boxes, and clicking a
 * target fills a floating tip. Data comes from the arena manager, and changes go through the arena
 * controller.
 */
using System.Collections.Generic;
using Misc.Core.Signals;

public class UIArena : UIPanelBase
{
	public GridLayout Defenders;
	public UnityEngine.TextMesh TextScore;
	public tk2dUIItem ButtonChangeDefender;
	public tk2dTextMesh TextRank;
	public tk2dUIItem ButtonRules;
	public tk2dUIItem ButtonRank;
	public tk2dUIItem ButtonRecord;
	public tk2dUIItem ButtonExchange;
	public GridLayout ChallengeTargets;
	public tk2dUIItem ButtonChangeTargets;
	public tk2dUIItem ButtonTimeReset;
	public tk2dUIItem ButtonTimesReset;
	public UnityEngine.GameObject TimeLeft;
	public UnityEngine.GameObject TimeLeft_Notimes;
	public UnityEngine.GameObject ChangeTargetsContainer;
	public UnityEngine.TextMesh VipTint;
	public UnityEngine.TextMesh TimesLeft;
	public UnityEngine.TextMesh Cost_Notimes;
	public tk2dUIItem ButtonReset_Notimes;
	public UITimerCounter Counter;
	public UnityEngine.TextMesh Cost;
	public tk2dUIItem ButtonReset;
	public FloatingTips PrefabArenaPlayerTip;

	/// <summary>
	/// Cached target list, reused by SetChallengeTargets unless a refresh is requested.
	/// </summary>
	private List<IGridDataHolder> _challengeTargets;
	/// <summary>
	/// Rank seen at the last refresh. It starts at 0, so the first UpdateArenaState with a nonzero
	/// rank refetches targets.
	/// </summary>
	private int _lastRank;
	/// <summary>
	/// Cost text color taken from the scene, restored whenever the player can afford a reset.
	/// </summary>
	private UnityEngine.Color _costNormalColor;
	private FloatingTips _playerTip;
	
	protected override void _Awake ()
	{
		ButtonChangeDefender.OnClickUIItem += OnButtonItemClick;
		ButtonRules.OnClickUIItem += OnButtonItemClick;
		ButtonRank.OnClickUIItem += OnButtonItemClick;
		ButtonRecord.OnClickUIItem += OnButtonItemClick;
		ButtonExchange.OnClickUIItem += OnButtonItemClick;
		ButtonChangeTargets.OnClickUIItem += OnButtonItemClick;
		ButtonTimeReset.OnClickUIItem += OnButtonItemClick;
		ButtonTimesReset.OnClickUIItem += OnButtonItemClick;
		ChallengeTargets.OnItemClick += OnChallengeClick;
		
		_costNormalColor = Cost.color;
		
		// One tip is created per panel, parented under it at its origin and kept hidden until a
		// target is clicked.
		_playerTip = UnityEngine.Object.Instantiate(PrefabArenaPlayerTip) as ArenaPlayerTips;
		_playerTip.transform.parent = transform;
		_playerTip.transform.localPosition = UnityEngine.Vector3.zero;
		_playerTip.Hide();
		
		// The hint names the VIP level that the lookup returns for the cd-reset function. It stays
		// hidden until UpdateArenaState decides to show it.
		VipConfig vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfigForFunc("reset_arena_cd_times", 1);
		if (vipConfig != null)
		{
			VipTint.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("vip_tint_arenacd"), vipConfig.level);
		}
		VipTint.gameObject.SetActive(false);
		
		Counter.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("arenalabel_countdown");
	}
	
	protected override void _OnMaskClick ()
	{
		base._OnMaskClick();
		Close();
	}
	
	protected override void _OnActived ()
	{
		UpdateArenaState();
	}
	
	protected override void _SetShow ()
	{
		base._SetShow();
		
		SetChallengeTargets(true);
	}
	
	private void OnChallengeClick(UIGridItem obj)
	{
		UIArenaTargetItem item = obj as UIArenaTargetItem;
		
		// Copies the clicked target's player info into the tip; the target's force is shown as its
		// score.
		ArenaPlayerTipData tipData = new ArenaPlayerTipData() 
		{
			id = item.Data.data.player_id,
			nick = item.Data.data.nick,
			avatar = item.Data.data.avatar,
			level = item.Data.data.level,
			rank = item.Data.data.rank,
			succ_times = item.Data.data.succ_times,
			score = item.Data.data.force,
			guild_name = item.Data.data.guild_name,
			heroes = new List<IGridDataHolder>()
		};
		
		foreach (proto.p_hero_base h in item.Data.data.heros)
		{
			tipData.heroes.Add(new HeroBaseData()
			{
				color = (HeroColor)h.color,
				id = h.hero_id,
				tid = h.hero_tid,
				level = h.level,
				star = h.star,
				config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(h.hero_tid)
			});
		}
		
		// Heroes sort by config seq ascending when both have a config, otherwise by hero id
		// ascending.
		tipData.heroes.Sort(
			delegate(IGridDataHolder x, IGridDataHolder y)
			{
				HeroBaseData _x = x as HeroBaseData;
				HeroBaseData _y = y as HeroBaseData;
				
				if (_x.config != null && _y.config != null)
				{
					return _x.config.seq - _y.config.seq;
				}
				
				return _x.id - _y.id;
			}
		);
		
		_playerTip.Show();
		_playerTip.SetData(tipData);
	}
	
	private void OnButtonItemClick(tk2dUIItem item)
	{
		if (item == ButtonChangeDefender)
		{
			UIEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle;
			// The embattle panel returns the chosen hero ids. The new defense line is sent and
			// that panel closes.
			embattle.SetEmbattle(
				BattleType.ArenaDefend, 
				delegate(int[] heroes)
				{
					mySingleton<MyNetManager>.Instance.arenaController.ChangeDefender(heroes);
					
					embattle.Close();
				}
			);
		}
		else if (item == ButtonRules)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaIntro);
		}
		else if (item == ButtonRank)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaRank);
		}
		else if (item == ButtonRecord)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaRecord);
		}
		else if (item == ButtonExchange)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ShopTabbed, 2);
		}
		else if (item == ButtonChangeTargets)
		{
			SetChallengeTargets(true);
		}
		else if (item == ButtonTimeReset)
		{
			// Both reset buttons show the current cost in a confirm box and send the reset only on
			// OK.
			mySingleton<MyUIManager>.Instance.ShowMessageBox(
				string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_resettime"),
					mySingleton<MyArenaManager>.Instance.GetTimeResetCost()
				),
				UIMessageBoxType.OkCancel,
				delegate(UIMessageBoxConfirmType type)
				{
					if (type == UIMessageBoxConfirmType.OK)
					{
						mySingleton<MyNetManager>.Instance.arenaController.ChallengeTimeReset();
					}
				}
			);
		}
		else if (item == ButtonTimesReset)
		{
			mySingleton<MyUIManager>.Instance.ShowMessageBox(
				string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_resettimes"),
					mySingleton<MyArenaManager>.Instance.GetTimesResetCost()
				),
				UIMessageBoxType.OkCancel,
				delegate(UIMessageBoxConfirmType type)
				{
					if (type == UIMessageBoxConfirmType.OK)
					{
						mySingleton<MyNetManager>.Instance.arenaController.ChallengeTimesReset();
					}
				}
			);
		}
	}
	
	private void OnCounterDown(object param)
	{
		UpdateArenaState();
	}

	public void SetChallengeTargets(bool change)
	{
		// Refetches targets, one per grid column, when asked or when none are cached. If the
		// manager returns null, the grid is left unchanged.
		if (change || _challengeTargets == null)
		{
			_challengeTargets = mySingleton<MyArenaManager>.Instance.GetChallengeTarget(ChallengeTargets.Column);
		}
		
		if (_challengeTargets != null)
		{
			ChallengeTargets.SetData(_challengeTargets);
			ChallengeTargets.ManualUpdate();
		}
	}
	
	private void CheckDefend()
	{
		bool haveDefenders = false;
		int[] heroes = mySingleton<MyHeroManager>.Instance.GetFormation(BattleType.ArenaDefend);
		
		// Any positive id in the defense formation counts as having defenders.
		foreach (int id in heroes)
		{
			if (id > 0)
			{
				haveDefenders = true;
				break;
			}
		}
		
		// With no defenders, the heroes with the highest battle_force, at most five, are sent as
		// the defense line. With 3 heroes the array holds 3 ids, and with none an empty array is
		// sent.
		if (!haveDefenders)
		{
			List<HeroInfo> all = new List<HeroInfo>();
			foreach (HeroInfo hero in mySingleton<MyHeroManager>.Instance.GetHeroList().Values)
			{
				if (hero.heroData != null)
				{
					all.Add(hero);
				}
			}
			
			int[] champions = new int[UnityEngine.Mathf.Min(5, all.Count)];
			
			all.Sort(
				delegate(HeroInfo hx, HeroInfo hy)
				{
					return hy.heroData.battle_force - hx.heroData.battle_force;
				}
			);
			
			for (int i = 0; i < champions.Length; i++)
			{
				champions[i] = all[i].heroData.id;
			}
			
			mySingleton<MyNetManager>.Instance.arenaController.ChangeDefender(champions);
		}
	}

	 public void UpdateArenaState()
	 {
		CheckDefend();
		
		TextRank.text = mySingleton<MyArenaManager>.Instance.Rank.ToString();
		
		int score = 0;
		
		List<IGridDataHolder> champions = mySingleton<MyArenaManager>.Instance.GetDefenderHeroes(out score);
		
		// Entries that are not HeroInfo (empty slots) sort first, then heroes by config row
		// ascending.
		champions.Sort(
			delegate(IGridDataHolder x, IGridDataHolder y)
			{
				HeroInfo _x = x as HeroInfo;
				HeroInfo _y = y as HeroInfo;
				
				if (_x == null || _y == null)
				{
					if (_x == null && _y != null)
					{
						return -1;
					}
					
					if (_x != null && _y == null)
					{
						return 1;
					}
					
					return 0;
				}
				
				return _x.heroConfig.row - _y.heroConfig.row;
			}
		);
		
		Defenders.SetData(champions);
		Defenders.ManualUpdate();
		TextScore.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_defender_score"), score.ToString());
		
		bool changeTargets = false;
		// Targets are refetched when the rank has moved or a challenge happened. The Challenged
		// flag is cleared here so it triggers only one refresh.
		if (_lastRank != mySingleton<MyArenaManager>.Instance.Rank || mySingleton<MyArenaManager>.Instance.Challenged)
		{
			mySingleton<MyArenaManager>.Instance.Challenged = false;
			_lastRank = mySingleton<MyArenaManager>.Instance.Rank;
			changeTargets = true;
		}
		SetChallengeTargets(changeTargets);
		
		TimesLeft.text = mySingleton<MyArenaManager>.Instance.TimesLeft + "/" + mySingleton<MyArenaManager>.Instance.MAX_CHALLENGE_TIMES;
		VipTint.gameObject.SetActive(false);
		
		// Ready state: shows the target-change area, plus the VIP hint when the player's VIP level
		// allows no cooldown resets.
		if (mySingleton<MyArenaManager>.Instance.ChallengeAvailable)
		{
			TimeLeft.SetActive(false);
			TimeLeft_Notimes.SetActive(false);
			ChangeTargetsContainer.SetActive(true);
			
			VipConfig vipConfig = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
			if (vipConfig != null && vipConfig.reset_arena_cd_times == 0)
			{
				VipTint.gameObject.SetActive(true);
			}
		}
		else if (mySingleton<MyArenaManager>.Instance.TimesLeft > 0)
		{
			// Cooldown state: counts down to the next challenge by server time, and OnCounterDown
			// reruns this method.
			Counter.StartCountDown(mySingleton<MyArenaManager>.Instance.NextChallengeTime - ServerTime.Time,
				0,
				OnCounterDown
			);
			
			TimeLeft.SetActive(true);
			TimeLeft_Notimes.SetActive(false);
			ChangeTargetsContainer.SetActive(false);
			
			int cost = mySingleton<MyArenaManager>.Instance.GetTimeResetCost();
			// The cost turns the unavailable color when it exceeds the player's gold.
			Cost.color = cost <= mySingleton<PlayerInfo>.Instance.gold ? _costNormalColor : mySingleton<MyUIManager>.Instance.ColorCostUnavail;
			Cost.text = cost.ToString();
		}
		else
		{
			// No tries left: shows the cost of resetting the tries.
			int cost = mySingleton<MyArenaManager>.Instance.GetTimesResetCost();
			Cost_Notimes.color = cost <= mySingleton<PlayerInfo>.Instance.gold ? _costNormalColor : mySingleton<MyUIManager>.Instance.ColorCostUnavail;
			Cost_Notimes.text = cost.ToString();
			
			TimeLeft.SetActive(false);
			TimeLeft_Notimes.SetActive(true);
			ChangeTargetsContainer.SetActive(false);
		}
	}
}
