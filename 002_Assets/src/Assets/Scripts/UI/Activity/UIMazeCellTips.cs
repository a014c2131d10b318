/*
 * Tooltip whose background is sized to the text bounds plus 50 in width and height.
 */
using UnityEngine;

public class UIMazeCellTips : MonoBehaviour {
  public TextMesh Desc;
  public tk2dSlicedSprite Back;
  public void SetInfo(string str) {
    Desc.text = str;
    Back.dimensions = new Vector2(Desc.renderer.bounds.size.x + 50, Desc.renderer.bounds.size.y + 50);
  }

  public void Hide() {
    gameObject.SetActive(false);
  }

  public void Show() {
    gameObject.SetActive(true);
  }
}
