/*
 * Score reward chest in the maze, whose ID indexes MazeScoreAwardList. SetState shows a closed
 * sprite for Lock, an effect in place of the body for Activate, and an open sprite for Opened,
 * creating or destroying the effect as needed. Clicking an activated chest plays the effect with
 * SendOpen as its callback, which asks the server to open this chest. OpenResult shows the rewards
 * and marks the chest opened, and clicking an opened chest shows the rewards again.
 */
using proto;
using UnityEngine;

public class UIMazeAwardChest : MonoBehaviour {
  public int ID;
  public tk2dSprite Body;
  public tk2dUIItem UIItem;

  private UIEffect _effect;
  private MazeChestState State;

  void Awake() {
    UIItem.OnClick += OnItemClick;
  }

  //因为客户端配置表顺序不确定，所以给怪的奖励也不确定是哪个，只能服务器确定，客户端只管发送消息
  private void OnItemClick() {

    if (State == MazeChestState.Activate) {
      if (_effect == null) {
        // Created lazily and reused between activation and the click.
        _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_award_chest);
      }
      _effect.transform.localScale = Vector3.one;
      // SendOpen is passed to Play as the callback, so the open request comes from the effect
      // rather than directly from the click.
      _effect.Play(this.transform, Vector3.zero, 1, SendOpen);

    } else if (State == MazeChestState.Opened) {
      ShowAward();
    }
  }

  private void ShowAward(){
    GiftConfig gift = new GiftConfig();
    gift.goods_id = mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[ID].goods_tid;
    gift.goods_num = mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[ID].goods_num;
    // A reward entry with no goods ids shows no panel.
    if(gift.goods_id!=null){
      UIAwardPanel awardpanel = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
      awardpanel.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_award_title"));
      awardpanel.SetAwards(new AwardData() {
        goods_tid = (int[])gift.goods_id.Clone(),
        goods_num = (int[])gift.goods_num.Clone(),
        arena_coin = gift.arena_score,
        tower_coin = gift.tower_score,
        coin = gift.coin
      });
    }
  }
  private void SendOpen(UIEffect effect) {
    mySingleton<MyNetManager>.Instance.activitycontroller.MazeScoreAwardGet(ID);
  }

  public void SetState(MazeChestState state) {
    State = state;
    switch (State) {
      case MazeChestState.Lock:
        Body.gameObject.SetActive(true);
        if (_effect != null) {
          _effect.Destroy();
          _effect = null;
        }
        Body.SetSprite("chest_close");
        break;
      case MazeChestState.Activate:
        Body.gameObject.SetActive(false);
        if (_effect == null) {
          _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_award_chest);
        }
        _effect.transform.localScale = Vector3.one;
        _effect.Play(this.transform, Vector3.zero, 0, null);
        break;
      case MazeChestState.Opened:
        Body.gameObject.SetActive(true);
        Body.SetSprite("chest_open");
        if (_effect != null) {
          _effect.Destroy();
          _effect = null;
        }
        break;
      default:
        break;
    }
  }

  public void OpenResult() {
    // Rewards are shown before the state switch, which destroys the effect.
    ShowAward();
    SetState(MazeChestState.Opened);
  }
}
