/*
 * Runs a lucky-wheel panel. It fills the prize slots and three star-reward tiers from activity
 * config and asks for the wheel state each time it becomes active. The start button asks for a
 * spin, and Update animates the wheel once SetAwardResult supplies the winning award id. The wheel
 * accelerates, slows, then creeps until its angle lands in the winner's window. StopTable then
 * shows the prize and ChangeBtn refreshes the free-or-paid button. SetInfo feeds free turns, star
 * total and next cost, and GetStarAward shows the tier picked by the last award-button click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Misc.Core.View;
using Misc.Core.Signals;
using proto;

public class UIThanksgiving : UIPanelBase {
		
		//主界面
		public tk2dSprite Table;
		public tk2dUIItem StartBtn;
		public tk2dUIItem CloseBtn;
		public tk2dSpriteAnimator animator_1;
		public tk2dSpriteAnimator animator_2;
		public TextMesh StarTotle;
		public UITimerCounter UITime;
		public tk2dSprite Light_pic;
		public Transform Obj;
		public tk2dUIItem StartBtn1;
		public TextMesh Gold;
		public TextMesh FreeText;
		public UIGuildWarBestGoodsItem[] GoodsList;
		public TextMesh[] StarCont;
		public GridLayout[] StarGoods;
		public tk2dUIItem[] GetAwardBtn;
		public GameObject LightPicObj;
		public GameObject LightAnimObj;
		public GameObject GemIcon;
		public TextMesh StarText;
		public TextMesh GemText;
		
		/// <summary>
		/// True while the current spin is still accelerating. Update clears it once the delay has
		/// passed, and RunTable clears it on a second press at full speed.
		/// </summary>
		private bool _speedadd= true;
		private Vector3 Quat = new Vector3(0f,0f,0f);
		
		/// <summary>
		/// Free spins left as computed in SetInfo. It can be negative, and any value below 1 makes
		/// ChangeBtn show the paid button.
		/// </summary>
		private int _freetime;
		private float _speed_add;
		private float _speed_cut;
		private int _delay;
		
		/// <summary>
		/// Degrees added to the wheel angle each frame, so it acts as the current spin speed,
		/// capped at 10.
		/// </summary>
		private float _time;
		private bool _on_off;
		/// <summary>
		/// Measures how long the current spin has been accelerating. StopTable resets it to a
		/// stopped zero.
		/// </summary>
		private Stopwatch _stopWatch;
		private int _award_id;
		private int mspan;
		private int _StarId;
		private string starint;
		
		protected override void _Awake(){
			base._Awake();
			StartBtn.OnClick+=StartBtn_OnClick;
			StartBtn1.OnClick+=StartBtn_OnClick;
			CloseBtn.OnClick+=Close;
			foreach (tk2dUIItem item in GetAwardBtn)
			{
				item.OnClickUIItem+=item_OnClickUIItem;
			}
		}
		
		/// <summary>
		/// Maps the three award buttons to star tiers 1 to 3. A click from any other item leaves
		/// _StarId at its previous value, and GetStarAward later reads the same _StarId.
		/// </summary>
		void item_OnClickUIItem (tk2dUIItem obj)
		{
			if (obj==GetAwardBtn[0]){
				_StarId=1;
			}
			else if (obj==GetAwardBtn[1]){
				_StarId=2;
			}
			else if (obj==GetAwardBtn[2]){
				_StarId=3;
			}
			mySingleton<MyNetManager>.Instance.activitycontroller.GetLuckyAward(_StarId);
		}
		
		private void StartBtn_OnClick(){
			RunTable();
		}
		
		/// <summary>
		/// Acceleration 8 and deceleration 2 are scaled by frame time. _delay is the whole number
		/// of seconds the wheel keeps accelerating.
		/// </summary>
		private void InitSpeed(){
			_speed_add=8.0f;
			_speed_cut=2.0f;
			_delay=1;
		}
		private void Start(){
			InitGoods();
			InitStarGoods();
			InitSpeed();
			_time = 0f;
			Quat.z = 0f;
			// StartNew followed by Reset leaves a stopped, zeroed stopwatch that SetAwardResult
			// later starts.
			_stopWatch = Stopwatch.StartNew ();
			_stopWatch.Reset ();
		}
		
		private void InitStarGoods()
		{
			// Star configs with ids 1, 2 and 3 fill display slots 0, 1 and 2; any other id is
			// ignored.
			foreach (LuckyWheelStarConfig item in mySingleton<MyActivityManage>.Instance.StarListConfig.Values)
			{
				if (item.id==1)
				{
					SetStarData(item,0);
				}
				else if (item.id==2)
				{
					SetStarData(item,1);
				}
				else if (item.id==3)
				{
					SetStarData(item,2);
				}		
			}
		}
		
		private void SetStarData(LuckyWheelStarConfig item,int index)
		{
			StarCont[index].text=item.star.ToString();
			List<IGridDataHolder> list1=new List<IGridDataHolder>();
			// Entries with a goods type id of 0 or less are skipped, while goods_num is read at
			// the same index.
			for (int j=0;j<item.goods_tid.Length;j++)
			{
				if (item.goods_tid[j]>0){
					GoodsNode goodsNode=new GoodsNode().Init(1,item.goods_tid[j],item.goods_num[j],0,1,0,MyGoodsManager.Instance.GetGoodsConfig(item.goods_tid[j]),-1);
					list1.Add(goodsNode);
				}
			}
			StarGoods[index].SetData(list1,null);
		}
		
		private void InitGoods()
		{
			// Slot i shows award config i+1, so award ids run from 1 to the number of slots.
			// GetAngelLeft and GetAngelRight turn that id into a stop angle.
			for (int i=0;i<GoodsList.Length;i++)
				{
					LuckyWheelAwardConfig item=mySingleton<MyActivityManage>.Instance.AwardListConfig[i+1];
		
					GoodsNode goodsNode=new GoodsNode().Init(1,item.goods_tid,item.goods_num,0,1,0,MyGoodsManager.Instance.GetGoodsConfig(item.goods_tid),-1);
					GoodsList[i]._SetGoods(goodsNode);
				}
				
		}
		
		void Update(){
			if (_on_off) {
				// Convert.ToInt32 rounds the seconds to the nearest whole number, with ties going
				// to even. With _delay 1, acceleration therefore ends once about 1.5 seconds have
				// passed.
				mspan =Convert.ToInt32(_stopWatch.Elapsed.TotalSeconds);
				if (mspan >_delay) {
					_speedadd = false;
				}
				if (_speedadd) {
					if (_time < 10f) {
						_time += Time.deltaTime * _speed_add;
					}
					else{
					_time=10f;
					}
				}
				else if (_time > 0) {
					// Below 2 degrees per frame, the wheel holds a crawl of 1 degree per frame. It
					// stops as soon as the angle modulo 360 is strictly inside the winning window.
					// Above 2, it keeps slowing by 2 times the frame time.
					int palpable = (int)Quat.z % 360;
					if (_time < 2f) {
						if (palpable > GetAngelLeft() && palpable < GetAngelRight()){
							StopTable();
							_time=0;
						}else{
							_time = 1f;
						}
					}
					else{
						_time-= Time.deltaTime * _speed_cut;
					}
				}
				else{
					// Reached only when acceleration has ended and speed is zero or less. The
					// wheel then stops without checking the window.
					StopTable();
					_time=0;
				}
				Quat.z += _time;
				Table.transform.localRotation = Quaternion.Euler(Quat);
			}
		}
		
		/// <summary>
		/// During a spin at exactly full speed, a second press ends acceleration early; at any
		/// other speed the press does nothing. When idle it only sends the turn request, and the
		/// spin itself starts in SetAwardResult.
		/// </summary>
		private void RunTable(){
			if (_on_off){
				if (_time == 10f){
					_speedadd = false;
				}
				
			}
			else{
				mySingleton<MyNetManager>.Instance.activitycontroller.GetLuckyTurn();

			}
		}
		
		/// <summary>
		/// Shows the won award in the award panel when both the id and its goods type id are
		/// positive. It then reloads the backpack and refreshes the start button.
		/// </summary>
		private void StopTable(){
			_on_off = false;
			_stopWatch.Reset ();
			_speedadd= false;

			LightAnimObj.SetActive(false);
			LightPicObj.SetActive(true);
			if (_award_id>0)
			{
				LuckyWheelAwardConfig LuckyWheelConfig=mySingleton<MyActivityManage>.Instance.AwardListConfig[_award_id];


				if (LuckyWheelConfig.goods_tid>0)
				{
					GiftConfig SingleGiftConfig = new GiftConfig();
					SingleGiftConfig.goods_id = new int[]{LuckyWheelConfig.goods_tid};
					SingleGiftConfig.goods_num = new int[]{LuckyWheelConfig.goods_num};
					
					if (SingleGiftConfig.goods_id!=null){
						UIAwardPanel award = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel,(int)LayerDepth.NormalUI) as UIAwardPanel;
						award.SetTitle (mySingleton<MyLanguageManager>.Instance.GetSysText ("lucky_award_panel_title"));
						award.SetAwards (new AwardData (){goods_tid = (int[])SingleGiftConfig.goods_id.Clone(),
															goods_num = (int[])SingleGiftConfig.goods_num.Clone (),
															arena_coin = SingleGiftConfig.arena_score,
															tower_coin = SingleGiftConfig.tower_score,
															coin = SingleGiftConfig.coin});
						mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
					}				
				}
				
			}
			
			ChangeBtn();
			
			
		}
		
		private void ChangeBtn(){
			
			// Changes nothing while the wheel is spinning.
			if (!_on_off){
				if (_freetime<1)	//没有免费次数了
				{
					GemIcon.SetActive(true);
					Gold.gameObject.SetActive(true);
					GemText.gameObject.SetActive(true);
					StarText.gameObject.SetActive(false);
					GemText.text=mySingleton<MyLanguageManager>.Instance.GetSysText ("lucky_turn_btn");
					
				}
				else	//还有免费次数
				{
					GemIcon.SetActive(false);
					Gold.gameObject.SetActive(false);
					GemText.gameObject.SetActive(false);
					StarText.gameObject.SetActive(true);
					StarText.text= mySingleton<MyLanguageManager>.Instance.GetSysText ("lucky_award_roll");
					
				}
				StarTotle.text=starint;
			}
		}
		
		/// <summary>
		/// The stop window for award id n is the open range 45n-30 to 45n-15 degrees. For id 2 that
		/// is 60 to 75, so the wheel stops on a whole angle from 61 to 74.
		/// </summary>
		private int GetAngelLeft() {
			return 45 * _award_id - 30;
		}
		private int GetAngelRight() {
			return 45 * _award_id - 15;
		}
		
		protected override void _OnActived ()
		{
			base._OnActived ();
			// Each activation asks the activity controller for the wheel state.
			mySingleton<MyNetManager>.Instance.activitycontroller.GetLuckyState();
		}
		
		public void SetInfo(List<t_lucky_wheel_state> list)
		{
			// Only a list with exactly one state entry is shown; any other count leaves the panel
			// unchanged.
			if (list.Count==1)
			{
				UITime.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_time") + "{0:D2}:{1:D2}:{2:D2}";
				UITime.StartCountDown(list[0].end_time-ServerTime.Time,0);
				// The free-spin count is clamped at 0 only for the text; _freetime keeps the raw
				// difference.
				FreeText.text=string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_free_lable"),(mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.free_times-list[0].times)<0?0:mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.free_times-list[0].times,mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.free_times);
				starint=list[0].star.ToString();
				_freetime=mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.free_times-list[0].times;
				// The next cost is cost[times], or the last cost once times reaches the array
				// length. For example, with 3 costs and 5 turns used it shows cost[2].
				if (list[0].times>=mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.cost.Length)
				{
					Gold.text=mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.cost[mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.cost.Length-1].ToString();	
				}
				else{
					Gold.text=mySingleton<MyActivityManage>.Instance.MyLuckWheelConfig.cost[list[0].times].ToString();
				}
			
				ChangeBtn();
			}
		}
		
		public void SetAwardResult(int award_id)
		{
			// Starts a spin toward award_id. It switches on the animation in Update, sets the
			// accelerating phase and starts the stopwatch from the zero that StopTable left.
			_award_id=award_id;
			_on_off=true;
			_speedadd=true;
			LightAnimObj.SetActive(true);
			LightPicObj.SetActive(false);
			_stopWatch.Start();
		}
		
		public void GetStarAward()
		{
			// Looks up the tier chosen by the last award-button click. The goods arrays reach the
			// panel as copies.
			LuckyWheelStarConfig LuckyWheelStarConfig=mySingleton<MyActivityManage>.Instance.StarListConfig[_StarId];
			if (LuckyWheelStarConfig.goods_tid.Length>0)
			{
				GiftConfig SingleGiftConfig = new GiftConfig();
				SingleGiftConfig.goods_id = LuckyWheelStarConfig.goods_tid;
				SingleGiftConfig.goods_num = LuckyWheelStarConfig.goods_num;
				
				if (SingleGiftConfig.goods_id!=null){
						UIAwardPanel award = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel,(int)LayerDepth.NormalUI) as UIAwardPanel;
						award.SetTitle (mySingleton<MyLanguageManager>.Instance.GetSysText ("lucky_award_panel_title"));
						award.SetAwards (new AwardData (){goods_tid = (int[])SingleGiftConfig.goods_id.Clone(),
															goods_num = (int[])SingleGiftConfig.goods_num.Clone (),
															arena_coin = SingleGiftConfig.arena_score,
															tower_coin = SingleGiftConfig.tower_score,
															coin = SingleGiftConfig.coin});
						mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
				}				
			}
		}

}
