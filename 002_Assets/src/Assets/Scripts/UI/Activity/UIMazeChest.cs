/*
 * Maze treasure chest that shows a tip while pressed and opens on click. InitState stores the
 * target transform, description and tip, can save the current position, and sets _opening so only
 * an Activate chest accepts clicks. PlayActivate moves the chest onto the target and plays the
 * effect; a click then plays it with SendOpen as callback, which sends a treasure-open request.
 * OpenedState moves back to the saved position and re-initializes as opened.
 */
using UnityEngine;

public class UIMazeChest : MonoBehaviour {
  public int ID;
  public tk2dSprite Body;
  public tk2dUIItem UIItem;

  void Awake() {
    UIItem.OnClick += OnItemClick;
    UIItem.OnUp += UIItem_OnUp;
    UIItem.OnDown += UIItem_OnDown;
  }

  private void UIItem_OnDown() {
    if (_tip != null) {
      _tip.Show();
      _tip.transform.parent = this.transform;
      _tip.transform.localPosition = new Vector3(0, 55, 0);
      _tip.SetInfo(Desc);
    }
  }

  private void UIItem_OnUp() {
    if (_tip != null) {
      _tip.Hide();
    }
  }

  private UIEffect _effect;
  /// <summary>
  /// While true, clicks are ignored, which blocks repeat requests after the first click.
  /// </summary>
  private bool _opening;
  private Transform Tran;
  private Vector3 save;
  private UIMazeCellTips _tip;
  private string Desc;
  private void OnItemClick() {
    if (!_opening) {
      _opening = true;
      if (_effect == null) {
        _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_chest);
      }
      _effect.transform.localScale = Vector3.one;
      _effect.Play(this.transform, Vector3.zero, 1, SendOpen);

    }
  }

  private void SendOpen(UIEffect effect) {
    mySingleton<MyNetManager>.Instance.activitycontroller.MazeTreasureOpen();
  }
  void Start() {
    Body.SetSprite("chest_close");
  }

  public void InitState(Transform T, MazeChestState state, int id, bool SavePosition, string desc, UIMazeCellTips m_tips) {
    ID = id;
    Tran = T;
    Desc = desc;
    _tip = m_tips;
    // OpenedState passes false here, so the position saved on the first init is kept.
    if (SavePosition) {
      save = this.transform.position;
    }
    Body.gameObject.SetActive(true);
    if (_effect != null) {
      _effect.Destroy();
      _effect = null;
    }
    switch (state) {
      case MazeChestState.Lock:
        _opening = true;
        break;
      case MazeChestState.Activate:
        _opening = false;
        break;
      case MazeChestState.Opened:
        _opening = true;
        break;
      default:
        break;
    }
  }

  public void PlayActivate() {
    Body.gameObject.SetActive(false);
    this.transform.position = Tran.position;
    if (_effect == null) {
      _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_chest);
    }
    _effect.transform.localScale = Vector3.one;
    _effect.Play(this.transform, Vector3.zero, 0, null);
    _opening = false;
  }

  public void OpenedState() {
    this.transform.position = save;
    InitState(Tran, MazeChestState.Opened, ID, false, Desc, _tip);
  }
}
