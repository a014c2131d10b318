/*
 * Activity panel with five tabs: tab 0 shows first-charge content, tab 4 shows the growth fund,
 * and tabs 1 to 3 show ranking activities whose id equals the tab index. Showing the panel
 * requests all three rank states and the growth fund state. Each rank reply reaches SetRankState,
 * which stores end time, rank and claimable award per activity, enables or greys the tab, and
 * redraws it when selected. SetAwardData builds reward rows from RankConfig sorted by key and puts
 * a button on the player's claimable award.
 */
using System.Collections.Generic;
using System.Linq;
using proto;
using UnityEngine;

public class UIRankActivity : UIPanelBase {
  public tk2dSprite Title;
  public TextMesh Desc;
  public tk2dUIToggleButtonGroup TabBtn;
  public tk2dUIItem CloseBtn;
  public TextMesh Lable;
  public TextMesh MyRank;
  public UITimerCounter Timer;
  public GridLayout Grid;
  public GameObject Obj;

  public tk2dSprite[] Point;

  public UICharge_First First;
  public UIGrowthFund GrowthFund;

  private List<IGridDataHolder> _list = new List<IGridDataHolder>();
  /// <summary>
  /// Maps activity id to the first claimable award id; a missing key means nothing can be claimed.
  /// </summary>
  private Dictionary<int, int> MyAward = new Dictionary<int, int>();
  private Dictionary<int, int> Rank = new Dictionary<int, int>();
  protected override void _Awake() {
    base._Awake();
    TabBtn.OnChange += TabBtn_OnChange;
    CloseBtn.OnClick += () => { Close(); };
  }
  protected override void _SetShow() {
    base._SetShow();
    MyAward.Clear();
    Rank.Clear();
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(1);
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(2);
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(3);

    //成长标准数据
    mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundState();
  }

  protected override void _OnActived() {
    //判断玩家的计费信息
    mySingleton<MyNetManager>.Instance.playerController.GetFirstChargeState();
    base._OnActived();
  }

  void TabBtn_OnChange(tk2dUIToggleButtonGroup obj) {
    if (TabBtn.SelectedIndex == 0) {
      Obj.SetActive(false);
      First.Show();
      GrowthFund.Hide();
    } else if (TabBtn.SelectedIndex == 4) {
      Obj.SetActive(false);
      GrowthFund.Show();
      First.Hide();
    } else {
      SetAwardData(TabBtn.SelectedIndex);
      Obj.SetActive(true);
      First.Hide();
      GrowthFund.Hide();
    }
  }

  /// <summary>
  /// Maps activity id to its end time in server seconds; it is set to 0 for state 2.
  /// </summary>
  private Dictionary<int, int> EndTime = new Dictionary<int, int>();

  public void SetRankState(m_rank_activity_state_toc message) {
    EndTime[message.activity_id] = message.end_time;
    // States 0 and 3 disable the tab. Point is indexed by id minus one because tab 0 has no
    // ranking, while ToggleBtns is indexed by id.
    if (message.activity_state == 0 || message.activity_state == 3) {
      Point[message.activity_id - 1].gameObject.SetActive(false);
      TabBtn.ToggleBtns[message.activity_id].enabled = false;
      TabBtn.ToggleBtns[message.activity_id].transform.FindChild("Off").GetComponent<tk2dSprite>().color = new Color(98 / 255f, 52 / 255f, 52 / 255f, 184 / 255f);
    } else {
      if (message.activity_state == 2) {
        // State 2 zeroes the end time and hides the rank text, so the countdown in SetAwardData is
        // clamped to 1.
        EndTime[message.activity_id] = 0;
        MyRank.gameObject.SetActive(false);
      } else {
        MyRank.gameObject.SetActive(true);
      }
      Point[message.activity_id - 1].gameObject.SetActive(true);
      TabBtn.ToggleBtns[message.activity_id].enabled = true;
      TabBtn.ToggleBtns[message.activity_id].transform.FindChild("Off").GetComponent<tk2dSprite>().color = Color.white;
    }
    if (message.award_ids.Count > 0) {
      MyAward[message.activity_id] = message.award_ids[0];
    }
    Rank[message.activity_id] = message.rank;

    if (TabBtn.SelectedIndex == message.activity_id) {
      SetAwardData(message.activity_id);
    }

    // Point markers end up following ActivityPoint, overriding the per-message choice above.
    for (int i = 0; i < 3; i++) {
      Point[i].gameObject.SetActive(mySingleton<MyActivityManage>.Instance.ActivityPoint[i]);
    }
  }

  private void SetAwardData(int activityID) {
    if (activityID == 1) {
      Desc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_activity_level_desc");
      Title.SetSprite("rank_activity_level");
      Lable.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_my_level");
    } else if (activityID == 2) {
      Title.SetSprite("rank_activity_power");
      Desc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_activity_power_desc");
      Lable.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_my_power");
    } else if (activityID == 3) {
      Title.SetSprite("rank_activity_hero");
      Desc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_activity_hero_desc");
      Lable.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_my_hero");
    }
    int rank, endtime;
    // Missing entries leave rank and endtime at 0.
    Rank.TryGetValue(activityID, out rank);
    EndTime.TryGetValue(activityID, out endtime);
    MyRank.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_my_rank"), rank);
    Timer.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_time_down");
    int remain = endtime - ServerTime.Time;
    // Negative remaining time counts from 1, e.g. an end of 1000 at server time 1200 gives -200
    // and shows 1.
    Timer.StartCountDown(remain < 0 ? 1 : remain);
    _list.Clear();
    Grid.Clear();
    Dictionary<int, RankActivityConfig> m = mySingleton<MyActivityManage>.Instance.RankConfig[activityID];
    var sorted = m.OrderBy(a => a.Key);
    //贪心，把领取按钮给开头，又不用保证key是开始值。。
    int id = 0;
    MyAward.TryGetValue(activityID, out id);
    foreach (var item in sorted) {
      // Only the row whose key equals the stored award id gets the button; an id of 0 means no row
      // does.
      if (id > 0 && item.Key == id) {
        _list.Add(new RankActivityItemData {
          award_id = item.Key,
          showBtn = true,
          goods_tid = item.Value.goods_tid,
          goods_num = item.Value.goods_num,
          from = item.Value.from,
          to = item.Value.to
        });
      } else{
        _list.Add(new RankActivityItemData {
          award_id = item.Key,
          goods_tid = item.Value.goods_tid,
          goods_num = item.Value.goods_num,
          from = item.Value.from,
          to = item.Value.to
        });
      }
    }

    Grid.SetData(_list, null);
  }

  public void ChangeBtn() {
    //防止领了数值不变
    MyAward.Clear();
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(1);
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(2);
    mySingleton<MyNetManager>.Instance.activitycontroller.GetRankState(3);
  }

  //后面的等级开放时加上，这样写就不用改Tabs的Size
  public void CloseTabs() {
    // Hides every tab except tab 0.
    for (int i = 1; i < TabBtn.ToggleBtns.Length; i++) {
      TabBtn.ToggleBtns[i].gameObject.SetActive(false);
    }
  }
}
