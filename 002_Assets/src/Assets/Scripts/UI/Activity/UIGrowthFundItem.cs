/*
 * Grid row for one growth fund award. It shows a claim button when show is set; otherwise it shows
 * a claimed or passed icon for state 1 or 2, and no icon for state 0. It also shows a level text
 * and the gold reward as goods id 2. Clicking sends a claim for the row's award_id.
 */
using UnityEngine;

public class UIGrowthFundItem : UIGridItem {
  public tk2dUIItem AwardBtn;
  public TextMesh Desc;
  public UIGuildWarBestGoodsItem Goods;
  public tk2dSprite Icon;

  private GrowthFundAwardData _data;

  void Awake() {
    AwardBtn.OnClick += AwardBtn_OnClick;
  }

  private void AwardBtn_OnClick() {
    mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundAward(_data.award_id);
  }


  protected override void DoSetData(IGridDataHolder data) {
    base.DoSetData(data);
    _data = data as GrowthFundAwardData;
    AwardBtn.gameObject.SetActive(_data.show);

    Icon.gameObject.SetActive(!_data.show);
    if (!_data.show) {
      if (_data.state == 1) {
        Icon.SetSprite("growth_fund_finash");
      } else if (_data.state == 2) {
        Icon.SetSprite("growth_fund_pass");
      } else {
        Icon.gameObject.SetActive(false);
      }
    }
    Desc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_item_desc"), _data.level);

    GoodsNode node = new GoodsNode().Init(1, 2, _data.gold, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(2), -1);
    Goods.SetData(node);
  }
}
