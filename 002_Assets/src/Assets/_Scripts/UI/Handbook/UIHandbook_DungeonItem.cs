/*
 * One row of an item's sources shows a dungeon's name and an icon for the goods it drops. The icon
 * gets a new GoodsNode built from the collection's config id and config.
 */
using UnityEngine;

/// <summary>获取途径里掉落该物品的一个副本：副本名和掉落的物品</summary>
public class UIHandbook_DungeonItem : UIGridItem
{
    public class Data : IGridDataHolder
    {
        public DungeonState dungeonState;
        public GoodsTypeCollection goodsType;
    }

    public TextMesh DungeonName;
    public UIGoodsItem Icon;

    protected override void DoSetData(IGridDataHolder data)
    {
        Data dungeon = data as Data;
        DungeonName.text = dungeon.dungeonState.dungeonConfig.name;
        Icon.SetData(new GoodsNode().Init(0, dungeon.goodsType.Config.id, 0, 0, 1, 0, dungeon.goodsType.Config));
    }
}
