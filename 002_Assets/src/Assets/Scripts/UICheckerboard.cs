/*
 * Drives a board-game maze panel in which a hero walks along numbered cells. On activation it
 * either replays a saved battle result or requests the maze state; SetInfo then loads the hero
 * avatar, score, award chests and counters. Pressing Start sends a roll request, RollResult spins
 * the turntable, and once it has stopped, tapping its mask runs MoveHero, which queues tweens cell
 * by cell and ends by showing the cell's tip. Closing that tip calls Finash, which acts on the
 * cell type (battle, chest, heal or another move), so _pos, star_off, _battle and _Finash together
 * carry the game's turn state between these callbacks.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using SmoothMoves;
using proto;
public class UICheckerboard : UIPanelBase 
{
	/// <summary>
	/// Step count from the last roll, applied once the turntable stops.
	/// </summary>
	public	int round_number;
	/// <summary>
	/// True moves the hero forward (positive steps), false moves it backward.
	/// </summary>
	public	bool GO_OR_BACK;
	public tk2dUIItem ClostBtn;
	string playstr;
	Hero _heroAvatar;
	HeroConfig _heroConfig;
	int _avatarID;
	bool tableStop;
	public tk2dUIItem HeroContainer;

	public tk2dUIProgressBar ProgBar;

	public UIMazeAwardChest[] AwardList;

	public UIGuardStar Health;

	public tk2dUIItem DescBtn;
	public tk2dUIItem BuyHeathBtn;
	public tk2dUIItem BuyTimesBtn;

	public tk2dUIItem StartBtn;
	Sequence mySequence;
	public GameObject Desc;
	public TextMesh DescTitle;
	public TextMesh DescText;
	public tk2dUIItem DescMask;
	public TextMesh GoldTime;
	public TextMesh GoldHealth;
	public TextMesh TimesText;
	public TextMesh Score;

	/// <summary>
	/// Chest widgets keyed by the cell position they sit on, filled by LoadMap.
	/// </summary>
	Dictionary<int,UIMazeChest> ChestList=new Dictionary<int,UIMazeChest>();



	public UITurnTable Table;
	public tk2dUIItem TableMask;

	public UIMazeCellItem[] Grid;

	public UIMazeChest Chest;

	/// <summary>
	/// Current cell, 1-based: Grid[_pos-1] is the cell and MazeCellListConfig[_pos] its config.
	/// </summary>
	private int _pos;
	public Transform Tran_Chest;
	Vector3 OffsetHero;

	public GameObject Tips;
	public TextMesh TipsDesc;
	public tk2dUIItem TipsMask;

	/// <summary>
	/// Gates the Start button; a roll is only sent while this is true.
	/// </summary>
	bool star_off;
	UIEffect _effect;

	private UIMazeChest _chest;

	private bool _battle;

	private bool _box;

	/// <summary>
	/// When set, closing the tip panel runs the current cell's action through Finash.
	/// </summary>
	private bool _Finash=false;

	private t_maze_state _maze_state;

	private UIMazeCellTips _tip;
	public UIMazeCellTips CellTips;

	public TextMesh[] ScoreTree;
	private int HeroID;
	/// <summary>
	/// Wires every button and creates one shared, hidden cell tooltip that LoadMap hands to each
	/// chest and cell.
	/// </summary>
	protected override void _Awake ()
	{
		base._Awake ();
		HeroContainer.OnClick+=OnHeroClick;
		DescMask.OnClick+=DescMask_OnClick;
		DescBtn.OnClick+=DescBtn_OnClick;
		BuyHeathBtn.OnClick+=BuyHeathBtn_OnClick;
		BuyTimesBtn.OnClick+=BuyTimesBtn_OnClick;
		StartBtn.OnClick+=StartBtn_OnClick;
		TableMask.OnClick+=TableMask_OnClick;
		TipsMask.OnClick+=TipsMask_OnClick;
		ClostBtn.OnClick+=Close;
		_tip = Instantiate(CellTips) as UIMazeCellTips;
		_tip.Hide();
	}

	void TipsMask_OnClick ()
	{
		Tips.SetActive(false);
		if(_Finash==true)
		{
			Finash();
		}
	}

	void ShowTips ()
	{
		Tips.SetActive(true);
		_Finash = true;
		TipsDesc.text = MyGuildManage.BreakLine(mySingleton<MyActivityManage>.Instance.MazeCellListConfig[_pos].tips,TipsDesc,180f);
	}



	/// <summary>
	/// Forward moves queue one tween per cell and stop at the last cell. Backward moves count down
	/// to no lower than cell 1 and then jump there in a single tween. Each queued callback receives
	/// the position value at the time it was appended, because _pos has already reached its final
	/// value before the sequence plays.
	/// </summary>
	void MoveHero(int step)
	{
		mySequence = new Sequence();
		if (step > 0)		
		{
			for (int i=0; i< step; i++)			
			{
				if(_pos==Grid.Length)
				{
					break;
				}
				_pos += 1;
				GetOffset();
				mySequence.AppendCallback(GetMoveState,_pos);
				mySequence.Append(HOTween.To(HeroContainer.transform,1,"localPosition", Grid[_pos-1].transform.localPosition + OffsetHero));
			}
		}
		else		
		{
			if(_heroAvatar!=null)
			{
				_heroAvatar.PlayByIndex(0);
			}
			for (int i=step; i< 0; i++)			
			{
				if(_pos==1)
				{
					break;
				}
				_pos -= 1;
			}
			GetOffset();
			mySequence.AppendCallback(GetMoveState,_pos);
			mySequence.Append(HOTween.To(HeroContainer.transform,1,"localPosition", Grid[_pos-1].transform.localPosition + OffsetHero));
		}
		mySequence.AppendCallback(ShowTips);
		mySequence.Play();
	}


	/// <summary>
	/// Cells 10-13 and 22-23 keep whatever offset the previous cell set; the other ranges swap
	/// offsets when the direction reverses.
	/// </summary>
	void GetOffset()
	{
		if(_pos<10)
		{
			if(GO_OR_BACK)
			{
				OffsetHero = new Vector3(1.909668f,-10.2049f,1);
			}
			else
			{
				OffsetHero = new Vector3(-2.8162f,1,1);
			}
		}
		else if(_pos>=10&&_pos<14)
		{
			
		}
		else if(_pos>=14&&_pos<22)
		{
			if(GO_OR_BACK)
			{
				OffsetHero = new Vector3(-2.8162f,1,1);
			}
			else
			{
				OffsetHero = new Vector3(1.909668f,-10.2049f,1);
			}
			
		}
		else if(_pos>=22&&_pos<24)
		{
			
		}
		else if(_pos>=24)
		{
			if(GO_OR_BACK)
			{
				OffsetHero = new Vector3(1.909668f,-10.2049f,1);
			}
			else
			{
				OffsetHero = new Vector3(-2.8162f,1,1);
			}
		}	
	}
	/// <summary>
	/// Faces the hero by turning 0 or 180 degrees about Y, using the same position ranges as
	/// GetOffset.
	/// </summary>
	void GetMoveState()
	{
		if(_pos<10)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
		}
		else if(_pos>=10&&_pos<14)
		{
			
		}
		else if(_pos>=14&&_pos<22)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			
		}
		else if(_pos>=22&&_pos<24)
		{
			
		}
		else if(_pos>=24)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
		}	
	}


	/// <summary>
	/// Tween callback version: reads the position passed to AppendCallback instead of _pos.
	/// </summary>
	private void GetMoveState(TweenEvent e)
	{
		if((int)((object[])e.parms)[0]<10)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
		}
		else if((int)((object[])e.parms)[0]>=10&&(int)((object[])e.parms)[0]<14)
		{
			
		}
		else if((int)((object[])e.parms)[0]>=14&&(int)((object[])e.parms)[0]<22)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			
		}
		else if((int)((object[])e.parms)[0]>=22&&(int)((object[])e.parms)[0]<24)
		{
			
		}
		else if((int)((object[])e.parms)[0]>=24)
		{
			if(GO_OR_BACK)
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
			}
			else
			{
				HeroContainer.transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
			}
		}	
	}

	void TableMask_OnClick ()
	{
		if(tableStop==true)
		{
			Table.gameObject.SetActive(false);
			if(_heroAvatar!=null)
			{
				_heroAvatar.PlayByName("run");
			}
			// A backward direction turns the roll into a negative step count.
			MoveHero(GO_OR_BACK?round_number:round_number*-1);
		}
	}

	void StartBtn_OnClick ()
	{
		// Does nothing on the last cell, or when neither a roll is allowed nor a battle is
		// pending.
		if(_pos==Grid.Length||(!star_off&&!_battle))
		{
			return;
		}
		if(_battle)
		{
			// Clearing _battle before Finash lets the battle case open the embattle screen again.
			_battle = false;
			Finash();
		}
		else
		{
			tableStop=false;
			mySingleton<MyNetManager>.Instance.activitycontroller.MazeRoll();
		}

	}

	public void BuyTimesBtn_OnClick()
	{
		mySingleton<MyUIManager>.Instance.ShowMessageBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_buy_times"),_maze_state.remain_roll_times,mySingleton<MyActivityManage>.Instance.MazeConfig.roll_times_buy_gold), UIMessageBoxType.OkCancel, delegate(UIMessageBoxConfirmType type)
		                                                                  {
			if(type==UIMessageBoxConfirmType.Confirm)
			{
				mySingleton<MyNetManager>.Instance.activitycontroller.MazeRollTimesBuy();
			}
		                                                                  }, 0f);
	}

	public void BuyHeathBtn_OnClick()
	{
		mySingleton<MyUIManager>.Instance.ShowMessageBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_buy_health"),_maze_state.remail_fail_times,mySingleton<MyActivityManage>.Instance.MazeConfig.battle_fail_times_buy_gold), UIMessageBoxType.OkCancel, delegate(UIMessageBoxConfirmType type)
		                                                                  {
			if(type==UIMessageBoxConfirmType.Confirm)
			{
				mySingleton<MyNetManager>.Instance.activitycontroller.MazeFailTimesBuy();
			}
		                                                                  }, 0f);
	}


	void DescBtn_OnClick ()
	{
		Desc.SetActive(true);
		DescTitle.text = mySingleton<MyLanguageManager>.Instance.GetSysText("maze_activity_title");
		DescText.text = MyGuildManage.BreakLine(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_activity_desc"),DescText,260F);
	}

	void DescMask_OnClick ()
	{
		Desc.SetActive(false);
	}

	void OnHeroClick()
	{
		if(_heroAvatar!=null)
		{
			// Random.Range with int bounds excludes the maximum, so this plays indices 1 through
			// 8.
			_heroAvatar.PlayByIndex(UnityEngine.Random.Range(1,9));
		}
	}

	protected override void _OnActived()
	{
		base._OnActived ();
		star_off = false;

		// Turntable setup comes before either branch, because RollResult may use it later.
		Table.InitTable(6,20,0,0,0,.5,15,0);
		if(mySingleton<MyActivityManage>.Instance.SaveMazeBettle)
		{
			BattleResult (mySingleton<MyActivityManage>.Instance.SaveMazeBettleResult);
			mySingleton<MyActivityManage>.Instance.SaveMazeBettle=false;
		}
		else
		{
			mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
		}
	}

	public override void Dispose ()
	{
		base.Dispose();
		_battle = false;
		// Puts every chest into its opened state when the panel is disposed.
		foreach(var item in ChestList)
		{
			item.Value.OpenedState();
		}
	}

	
	/// <summary>
	/// Cached units are built at once; otherwise SetAvatar runs as the download callback.
	/// </summary>
	public void LoadAvatar ()
	{			
		_heroConfig = mySingleton<MyHeroManager>.Instance.GetHeroConfig (HeroID);	
		if (_heroConfig != null) {
			if (UnitFactory.Instance.IsCache (_heroConfig.icon)) {
				SetAvatar (null);
			} else {
				UnitFactory.Instance.AssetBundleDownload (_heroConfig.id, GameUtility.AssetBundleType.Unit, new AssetBundleLoadCallBack (SetAvatar));
			}
		}
	}
	public void ClearAvatar ()
	{
		if (_heroAvatar != null) {
			UnitFactory.Instance.DestroyUnitAnim (_heroAvatar.gameObject, _avatarID);
			_heroAvatar = null;
		}
	}	
	private void SetAvatar (UnitResource resource = null)
	{	
		ClearAvatar ();
		
		// The avatar is only built while the panel is active, but the container is still placed on
		// the current cell below.
		if (this.gameObject.activeInHierarchy == true) {
			if (_heroConfig != null) {

				GameObject res = UnitFactory.Instance.CreateUnitAnim(_heroConfig.id);
				_avatarID = _heroConfig.icon;
				_heroAvatar = res.GetComponent<Hero>(); 
				_heroAvatar.transform.parent = HeroContainer.transform;
				_heroAvatar.transform.localPosition = Vector3.one;
				_heroAvatar.transform.localScale = new Vector3(1, 1, 1);
				GameObject gb = _heroAvatar.GetComponentInChildren<BoneAnimation>().gameObject;
				_heroAvatar.gameObject.layer = 8;
				gb.gameObject.layer = 8;
				gb.renderer.sortingLayerID = 1;
				gb.renderer.sortingOrder = 80;
				_heroAvatar.PlayByName ("idle");
					
			}
		}
		GetOffset ();
		GetMoveState ();
		HeroContainer.transform.localPosition=Grid[_pos-1].transform.localPosition + OffsetHero;
	}


	private void Finash()
	{
		star_off = false;
		// Cell types per the inline labels: 1 start, 2 battle, 3 chest, 4 heal, 5 move by the
		// config's arg. Types 1 and 4 ask the server for fresh state. Type 5 starts another
		// MoveHero, which again ends in ShowTips.
		switch (mySingleton<MyActivityManage>.Instance.MazeCellListConfig [_pos].type) {
			case 1://起点
				star_off = true;
				mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
				break;
			case 2://战斗
				playstr="skill1";
				// _battle stops a second embattle screen from opening while one is pending.
				if(!_battle)
				{		
					UIEmbattle ui_battle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI( UIConfig.ui_Embattle, (int)LayerDepth.NormalUI) as UIEmbattle;
							
					_battle= true;
					ui_battle.SetEmbattle(BattleType.Maze,delegate(int[] heroes) {
												mySingleton<MyNetManager>.Instance.activitycontroller.MazeBattle();
					},10,null,true);
				}			
				break;
			case 3://宝箱
				UIMazeChest chest;
				ChestList.TryGetValue(_pos,out chest);
				chest.PlayActivate();
				break;
			case 4://加血
				playstr="idle";
				mySingleton<MyNetManager>.Instance.activitycontroller.MazeState();
				break;
			case 5://移动
				playstr="idle";
				MoveHero(mySingleton<MyActivityManage>.Instance.MazeCellListConfig[_pos].arg);
				break;		
		}
		if(_heroAvatar!=null)
		{
			_heroAvatar.PlayByName(playstr);
		}
	}

	public void SetInfo(List<t_maze_state> list)
	{
		// Only a reply holding exactly one state is applied; any other count leaves the panel
		// unchanged.
		if(list.Count==1)
		{
			_maze_state = list[0];
			_pos = list[0].pos;
			LoadAvatar ();
			// Progress is score over the fourth award's score plus 100; for example, score 300
			// against an award score of 500 gives 300/600 = 0.5.
			ProgBar.Value = (float)list[0].score/(float)(mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[4].score+100);
			for(int i=0;i<AwardList.Length;i++)
			{
				// AwardList[i] maps to award id i+1: Activate when its score has been reached but
				// the award not yet taken, Opened once taken, otherwise Lock.
				if(list[0].score>=mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[i+1].score&&!list[0].award_got_list.Contains(i+1))
				{
					AwardList[i].SetState(MazeChestState.Activate);
				}
				else if(list[0].award_got_list.Contains(i+1))
				{
					AwardList[i].SetState(MazeChestState.Opened);
				}
				else
				{
					AwardList[i].SetState(MazeChestState.Lock);
				}
			}
			TimesText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_times_lable"),list[0].remain_roll_times);
			Health.ShowStar (list[0].remail_fail_times);
			GoldHealth.text = mySingleton<MyActivityManage>.Instance.MazeConfig.battle_fail_times_buy_gold.ToString();
			GoldTime.text = mySingleton<MyActivityManage>.Instance.MazeConfig.roll_times_buy_gold.ToString();
			Score.text = mySingleton<MyLanguageManager>.Instance.GetSysText("maze_score")+list[0].score.ToString();
			// An unfinished cell shows its tip again, so closing it resumes that cell's action.
			if(list[0].finish==0)//未完成
			{
				ShowTips();
			}
			else
			{
				star_off=true;
			}
		}
	}


	void LoadMap()
	{
		MazeCellConfig _cell=new MazeCellConfig();
		// Cells are numbered from 1 to Grid.Length, matching the config keys.
		for(int i=1;i<Grid.Length+1;i++)
		{
			mySingleton<MyActivityManage>.Instance.MazeCellListConfig.TryGetValue(i,out _cell);
			string s = string.Empty;
			// Chest cells get a chest widget in place of the icon and leave s empty, so the cell's
			// own SetInfo is skipped.
			if(_cell.type==3)
			{
				_chest = Instantiate(Chest) as UIMazeChest;
				_chest.transform.parent = Grid[i-1].transform;
				_chest.transform.localPosition = new Vector3(1.748352f,6.64386f,0);
				_chest.InitState(Tran_Chest,MazeChestState.Lock,i,true,_cell.name,_tip);
				_chest.gameObject.SetActive(true);
				ChestList.Add(i,_chest);
				Grid[i-1].HideIcon();
			}
			else if(_cell.type==5)
			{
				// Move cells choose their icon from arg: above 0 gives maze_52, below -6 gives
				// maze_50, and anything else gives maze_51.
				if(_cell.arg>0)
				{
					s = "maze_52";
				}
				else if(_cell.arg<-6)
				{
					s = "maze_50";
				}
				else
				{
					s = "maze_51";
				}
			}
			else
			{
				s = "maze_"+_cell.type;
			}
			if(!string.IsNullOrEmpty(s))
			{
				Grid[i-1].SetInfo(s,_cell.name,_tip);	
			}
		}
	}

	void Start ()
	{
		LoadMap();
		int star=0;
		// Picks the hero with the highest battle_force; ties keep the first one found, and heroes
		// with no data are skipped.
		foreach(var item in mySingleton<MyHeroManager>.Instance.GetHeroList()) 
		{
			if(item.Value.heroData==null)
			{
				continue;
			}
			if(item.Value.heroData.battle_force>star)
			{
				HeroID=item.Value.heroConfig.id;
				star=item.Value.heroData.battle_force;
			}
		}

		for(int i=0;i<ScoreTree.Length;i++)
		{
			ScoreTree[i].text = mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[i+1].score.ToString();
		}

	}


	public void BattleResult(m_maze_battle_result_toc message)
	{
		_battle = false;
		SetInfo(message.maze_state);
		// Any result other than 1 shows the failure tip, and nothing further is done on a win.
		if(message.battle_result==1)
		{
		}
		else
		{
			ShowFailTips();
		}
	}
	void ShowFailTips()
	{
		Tips.SetActive(true);
		TipsDesc.text = MyGuildManage.BreakLine(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_fail"),TipsDesc,180f);
		// Clearing _Finash means closing the failure tip does not run the cell action again.
		_Finash = false;
	}
	public void OpenBox()
	{
		// Position 1 looks up the chest under key 27; any other position uses its own number.
		// Opening the chest also allows the next roll.
		int key = _pos==1?27:_pos;
		UIMazeChest chest;
		ChestList.TryGetValue(key,out chest);
		chest.OpenedState();
		star_off = true;
	}

	public void RollResult(m_maze_roll_toc message)
	{
		round_number=message.num;
		Table.gameObject.SetActive(true);
		// The Table mask ignores taps until this callback marks the spin as finished.
		Table.RunTable(round_number,()=>
		               {
			tableStop=true;
		});


	}

	public void GetAward(int award_id)
	{
		// award_id is 1-based, while AwardList is 0-based.
		AwardList[award_id-1].OpenResult();
	}
}
