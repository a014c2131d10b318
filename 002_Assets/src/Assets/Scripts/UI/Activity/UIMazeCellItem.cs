/*
 * Maze cell that shows a tip with its description while pressed. Pressing down moves the given tip
 * under this cell, 55 units up, and fills it; releasing hides it. Nothing is shown until SetInfo
 * supplies a tip.
 */
using UnityEngine;

public class UIMazeCellItem : MonoBehaviour {
  public tk2dSprite Icon;
  public tk2dUIItem Item;
  private string Desc;
  private UIMazeCellTips _tip;

  void Awake() {
    Item.OnDown += Item_OnDown;
    Item.OnUp += Item_OnUp;
  }

  private void Item_OnUp() {
    if (_tip != null) {
      _tip.Hide();
    }
  }

  private void Item_OnDown() {
    if (_tip != null) {
      _tip.Show();
      _tip.transform.parent = this.transform;
      _tip.transform.localPosition = new Vector3(0, 55, 0);
      _tip.SetInfo(Desc);
    }
  }

  public void SetInfo(string pic_str, string desc, UIMazeCellTips m_tips) {
    Icon.SetSprite(pic_str);
    Desc = desc;
    _tip = m_tips;
  }

  public void HideIcon() {
    Icon.gameObject.SetActive(false);
  }
}
