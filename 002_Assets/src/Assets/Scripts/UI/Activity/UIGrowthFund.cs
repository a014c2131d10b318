/*
 * Sub-panel for a growth fund. Showing it requests the fund state, and the reply arrives in
 * SetData. SetData fills the texts from the configured gold, hides the buy button once the fund is
 * bought, and builds one GrowthFundAwardData per GrowthAwardList entry for the grid. Each row gets
 * show set when it can be claimed, or otherwise a state that UIGrowthFundItem turns into an icon.
 */
using System.Collections.Generic;
using proto;
using UnityEngine;

public class UIGrowthFund : UISubBase {
  public TextMesh Desc;
  public TextMesh FundDesc;
  public tk2dUIItem BuyBtn;
  public TextMesh BuyText;
  public GridLayout Grid;
  public TextMesh Gold;

  private List<IGridDataHolder> _list = new List<IGridDataHolder>();

  protected override void _Awake() {
    base._Awake();
    BuyBtn.OnClick += BuyBtn_OnClick;
  }

  private void BuyBtn_OnClick() {
    //服务器会判断等级
    mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthBuy();
  }

  protected override void _SetShow() {
    base._SetShow();
    gameObject.SetActive(true);
    Refresh();
  }

  protected override void _SetHide() {
    base._SetHide();
    gameObject.SetActive(false);
  }

  public void Refresh() {
    mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundState();
  }

  public void SetData(t_growth_fund_state message) {
    // Formatted with the fund gold and three times that amount, then wrapped at width 250.
    Desc.text = MyGuildManage.BreakLine(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_desc"), mySingleton<MyActivityManage>.Instance.GrowthConfig.gold, mySingleton<MyActivityManage>.Instance.GrowthConfig.gold * 3), Desc, 250);
    FundDesc.text = MyGuildManage.BreakLine(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_fund_desc"), FundDesc, 200);
    BuyText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_buybtn");
    Gold.text = mySingleton<MyActivityManage>.Instance.GrowthConfig.gold.ToString();

    _list.Clear();
    /* 状态
     * None = 0, //无状态
       Locked = 1,//未买可开放
       LockedNo = 2,//买了锁定状态 
       Buyed = 3,  //已经买了             
     */
    if (message.state == (int)proto.p_growth_fund_status.buy) {
      BuyBtn.gameObject.SetActive(false);
      Gold.gameObject.SetActive(false);
    } else {
      BuyBtn.gameObject.SetActive(true);
      Gold.gameObject.SetActive(true);
    }
    foreach (var item in mySingleton<MyActivityManage>.Instance.GrowthAwardList) {
      //state: 0不可，1可领，2已领 , show 领取显示
      bool show;
      int state = 0;
      // A row is claimable only when the fund is bought, the player level is reached, the award is
      // not yet claimed and the award level is not below the level recorded at purchase.
      if (mySingleton<PlayerInfo>.Instance.level >= item.Value.level && !message.got_list.Contains(item.Key) && message.buy_level <= item.Value.level && message.state == (int)proto.p_growth_fund_status.buy) {//可领取
        show = true;
      } else {
        // States here are 1 for claimed, 2 for passed and 0 otherwise. For example, with the fund
        // unbought and the player at level 30, an award at level 20 gives state 2, while one at
        // level 30 gives 0 because the comparison is strict.
        if (message.state == (int)proto.p_growth_fund_status.buy && message.got_list.Contains(item.Key)) { //已领取
          state = 1;
        } else if (message.state != (int)proto.p_growth_fund_status.buy && mySingleton<PlayerInfo>.Instance.level > item.Value.level) {//没买，但代入等级已超过
          state = 2;
        } else if (message.state == (int)proto.p_growth_fund_status.buy && message.buy_level > item.Value.level) {//买了，代入等级已超过
          state = 2;
        }
        show = false;
      }

      _list.Add(new GrowthFundAwardData {
        award_id = item.Value.award_id,
        gold = item.Value.gold,
        level = item.Value.level,
        show = show,
        state = state
      });
    }
    Grid.SetData(_list, null);
  }
}

/// <summary>
/// Row data for one growth fund award; UIGrowthFundItem reads show and state.
/// </summary>
public class GrowthFundAwardData : IGridDataHolder {
  public int award_id;
  public int level;
  public int gold;
  public bool show;
  public int state;
}
