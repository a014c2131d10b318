/*
 * Switches between the currency sprite and the goods icon by Type; only awardsmall_goods shows the
 * goods icon, and every other type shows the sprite.
 */
using UnityEngine;

/// <summary>
/// 奖励项：货币显示图标Icon，物品显示GoodsIcon，后面是数量；由UIFactory.CreateAwardItem创建
/// </summary>
public class UIAwardItems : MonoBehaviour
{
    public tk2dSprite Icon;
    public UIGoodsItem GoodsIcon;
    public TextMesh Count;
    public Vector2 Size = new Vector2(240f, 80f);
    public AwardItemType Type;

    public void Layout()
    {
        Icon.gameObject.SetActive(Type != AwardItemType.awardsmall_goods);
        GoodsIcon.gameObject.SetActive(Type == AwardItemType.awardsmall_goods);
    }
}
