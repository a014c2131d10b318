/*
 * Shows a goods item's name on one line and its description below, unescaped and wrapped by
 * StringUtil at 20.
 */
using System.Text.RegularExpressions;
using UnityEngine;

// 物品提示：按下物品时显示其名字和说明
public class GoodsTips : DockedTips
{
    public TextMesh Text;

    public void SetData(GoodsConfig config)
    {
        Text.text = config.name + "\n" + StringUtil.WarpWord(Regex.Unescape(config.desc), 20);
    }
}
