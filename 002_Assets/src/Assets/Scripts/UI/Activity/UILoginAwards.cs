/*
 * Shows the login award list, one row per configured day, and lets the player claim a row. Showing
 * the panel fills the grid from the sign manager's cached state and then asks the server for fresh
 * state. Refresh redraws every row from that state.
 */
using UnityEngine;

/// <summary>
/// 登录奖励：每天一行，登录天数已到且未领取的一行可领取（LoginAwardStateModel/LoginAwardGetModel调用Refresh）
/// </summary>
public class UILoginAwards : UIPanelBase {
  public GridLayout Grid;
  public tk2dUIItem CloseBtn;

  protected override void _Awake() {
    base._Awake();
    CloseBtn.OnClick += Close;
  }

  protected override void _SetShow() {
    base._SetShow();
    // Draws the cached state at once, so the panel is not empty while the server request below is
    // pending.
    Refresh();
    mySingleton<MyNetManager>.Instance.activitycontroller.GetLoginAwardState();
  }

  public void Refresh() {
    Grid.SetData(mySingleton<MySignManager>.Instance.GetLoginAwardConfigList(), null);
  }
}

public class UILoginAwardItem : UIGridItem {
  public TextMesh Desc;
  public tk2dUIItem AwardBtn;
  public GameObject Got;

  private LoginAwardConfig _data;

  void Awake() {
    // Reads _data when clicked, not when subscribed, so the click claims the day most recently
    // bound to this row.
    AwardBtn.OnClick += () => mySingleton<MyNetManager>.Instance.activitycontroller.GetLoginAward(_data.day);
  }

  protected override void DoSetData(IGridDataHolder data) {
    _data = data as LoginAwardConfig;
    string text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("login_award_day"), _data.day);
    // goods_tid and goods_num are parallel arrays read by the same index, so goods_num must be at
    // least as long as goods_tid.
    for (int i = 0; i < _data.goods_tid.Length; i++) {
      text += " " + MyGoodsManager.Instance.GetGoodsConfig(_data.goods_tid[i]).name + "x" + _data.goods_num[i];
    }
    Desc.text = text;
    // The claim button and the got mark are set separately from two sign manager queries.
    AwardBtn.gameObject.SetActive(mySingleton<MySignManager>.Instance.IsLoginAwardAvailable(_data.day));
    Got.SetActive(mySingleton<MySignManager>.Instance.IsLoginAwardClaimed(_data.day));
  }
}
