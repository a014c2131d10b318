/*
 * Runs a seven-day login activity panel. Activating the panel asks the server for the login state.
 * The reply reaches SetState, which accepts only days 1 to 7, sorts the per-day gift states,
 * enables tabs up to today, selects today's tab and renders it. Each tab change redraws prices,
 * charge progress, countdown, the pay or claim button and the goods rewards from DayLoginConfig,
 * keyed by tab index plus one. The button claims or opens charging according to PayState, which
 * that render sets. When the countdown ends, the state is requested again and the panel is
 * refreshed.
 */
using System.Collections.Generic;
using proto;
using UnityEngine;

public class UIDayLogin : UIPanelBase {
  public UIActivityGoodsList GoodsList;
  public UITimerCounter TimeDown;
  public tk2dUIItem CloseBtn;
  public tk2dUIItem PayBtn;
  public TextMesh PayText;
  public tk2dUIToggleButtonGroup TabBtn;
  public TextMesh Gold;
  public tk2dUIProgressBar ProBar;

  public tk2dTextMesh PriceText1;
  public tk2dTextMesh PriceText2;

  /// <summary>
  /// Last state received in SetState; while it is null, TabBtn_OnChange renders nothing.
  /// </summary>
  private m_day_login_state_toc _message;
  private List<IGridDataHolder> _goodslist = new List<IGridDataHolder>();

  /// <summary>
  /// True means the button claims the selected day's gift; false means it opens the charge UI. Only
  /// TabBtn_OnChange writes it.
  /// </summary>
  private bool PayState;

  protected override void _Awake() {
    base._Awake();
    TabBtn.OnChange += TabBtn_OnChange;
    PayBtn.OnClick += PayBtn_OnClick;
    CloseBtn.OnClick += () => { Close(); };
  }

  private void PayBtn_OnClick() {
    //充钱or领取
    if (PayState) {
      // Server days and DayLoginConfig keys are 1-based while tab indices are 0-based, so tab 2
      // claims day 3.
      mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginGift(TabBtn.SelectedIndex + 1);
    } else {
      mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChargeMain, (int)LayerDepth.NormalUI);
    }
  }

  private void TabBtn_OnChange(tk2dUIToggleButtonGroup obj) {
    // Cleared even when _message is null, so the goods list is rebuilt from scratch on each
    // render.
    _goodslist.Clear();
    if (_message != null) {
      DayLoginActivityConfig config = mySingleton<MyActivityManage>.Instance.DayLoginConfig[TabBtn.SelectedIndex + 1];
      PriceText1.text = config.price_org.ToString();
      PriceText2.text = config.price_now.ToString();
      //0可以购买，1可以领取，2已领取
      if (_message.gift_state[TabBtn.SelectedIndex].state == 1 || TabBtn.SelectedIndex + 1 == _message.day) {
        // Both values use integer division by 10, e.g. charge_gold 250 and config gold 600 show
        // "25/60" with the bar at 250/600, about 0.42.
        Gold.text = string.Format("{0}/{1}", _message.charge_gold / 10, config.gold / 10);
        ProBar.Value = (float)_message.charge_gold / config.gold;
      } else {
        Gold.text = string.Empty;
        ProBar.Value = 1;
      }
      if (TabBtn.SelectedIndex == _message.day - 1) {

        TimeDown.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_time_format");
        // Counts the seconds left in today; EndTime is the callback that re-requests the state.
        TimeDown.StartCountDown(_message.today_end_time - ServerTime.Time, 0, EndTime);
        PayBtn.gameObject.SetActive(true);
        if (_message.gift_state[TabBtn.SelectedIndex].state == 1) {
          PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_claimreward");
          PayState = true;
        } else if (_message.gift_state[TabBtn.SelectedIndex].state == 2) {
          PayBtn.gameObject.SetActive(false);
        } else {
          PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_pay_btn");
          PayState = false;
        }
      } else if (TabBtn.SelectedIndex < _message.day - 1) {
        TimeDown.NativeTextMesh.text = mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_end_time");
        if (_message.gift_state[TabBtn.SelectedIndex].state == 1) {
          PayBtn.gameObject.SetActive(true);
          PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_claimreward");
          PayState = true;
        } else {
          PayBtn.gameObject.SetActive(false);
        }
      }
      //物品奖励
      for (int i = 0; i < config.goods_tid.Length; i++) {
        // A goods id of zero or below marks an empty slot and is skipped; goods_num is read at the
        // same index.
        if (config.goods_tid[i] > 0) {
          GoodsNode node = new GoodsNode().Init(1, config.goods_tid[i], config.goods_num[i], 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(config.goods_tid[i]), -1);
          _goodslist.Add(node);
        }
      }
      GoodsList.SetDate(_goodslist);
    }
  }

  protected override void _OnActived() {
    base._OnActived();
    mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
  }

  public override void Dispose() {
    base.Dispose();
    _goodslist.Clear();
  }

  public void SetState(m_day_login_state_toc message) {
    //0 is not days
    if (message.day > 7 || message.day < 1) {
      mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_over_activity"));
      Close();
      return;
    }

    //排序gift_state
    message.gift_state.Sort((t_day_login_gift_state a, t_day_login_gift_state b) => {
      return a.day.CompareTo(b.day);
    });

    _message = message;

    for (int i = 0; i < TabBtn.ToggleBtns.Length; i++) {
      //let the before can`t select
      if (i < message.day - 1) {
        if (message.gift_state[i].state != 1) {//0是未登录，1是领取，2是领取过
          TabBtn.ToggleBtns[i].enabled = false;
          TabBtn.ToggleBtns[i].transform.FindChild("Off").GetComponent<tk2dSprite>().color = new Color(98 / 255f, 52 / 255f, 52 / 255f, 184 / 255f);
        }
      } else if (i == message.day - 1) {//today
        TabBtn.ToggleBtns[i].gameObject.SetActive(true);
        TabBtn.ToggleBtns[i].enabled = true;
        TabBtn.ToggleBtns[i].transform.FindChild("Off").GetComponent<tk2dSprite>().color = Color.white;
      } else {
        // Future days are hidden.
        TabBtn.ToggleBtns[i].gameObject.SetActive(false);
      }
    }

    TabBtn.SelectedIndex = message.day - 1;
    // Renders today explicitly; the null group argument is ignored by TabBtn_OnChange.
    TabBtn_OnChange(null);
  }



  private void EndTime(object obj) {
    mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
  }

  /// <summary>
  /// Shows the selected day's configured goods in the award panel, then requests the backpack list;
  /// Clone gives the panel its own arrays.
  /// </summary>
  public void GetGoods() {
    DayLoginActivityConfig config = mySingleton<MyActivityManage>.Instance.DayLoginConfig[TabBtn.SelectedIndex + 1];
    GiftConfig gift = new GiftConfig();
    gift.goods_id = config.goods_tid;
    gift.goods_num = config.goods_num;
    if (gift.goods_id != null) {
      UIAwardPanel awardpanel = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
      awardpanel.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_award_panel_title"));
      awardpanel.SetAwards(new AwardData {
        goods_tid = (int[])gift.goods_id.Clone(),
        goods_num = (int[])gift.goods_num.Clone(),
        arena_coin = gift.arena_score,
        tower_coin = gift.tower_score,
        coin = gift.coin
      });

      mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
    }
  }
}
