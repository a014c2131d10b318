using System.Collections.Generic;

/// <summary>
/// 无尽副本: the endless dungeons as stage tiles; a tile opens the dungeon's entry. Opening the list asks the server for
/// the dungeons passed and the chests opened.
/// </summary>
public class UIEndless : UIPanelBase
{
    public GridLayout Stages;

    protected override void _Awake()
    {
        base._Awake();
        Stages.OnItemClick += OnStageClick;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        // Tiles are drawn from the cached state first; the requests below fetch passed dungeons
        // and chest states.
        Refresh();
        mySingleton<MyNetManager>.Instance.dungeonController.GetDungeonState();
        mySingleton<MyNetManager>.Instance.dungeonController.GetTreasureState();
    }

    public void Refresh()
    {
        List<IGridDataHolder> stages = new List<IGridDataHolder>();
        foreach (DungeonChestState chest in mySingleton<MyDungeonManager>.Instance.GetChestStates(BattleType.Endless))
        {
            // Each chest state gives one tile and must hold at least one dungeon; the tile opens
            // the first one.
            stages.Add(new UIEndlessStageItemData { dungeonState = chest.dungeons[0], chestState = chest });
        }
        Stages.SetData(stages);
    }

    private void OnStageClick(UIGridItem item)
    {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_EndlessEntry) as UIEndlessEntry).SetDungeonState((item as UIEndlessStageItem).Data.dungeonState);
    }
}
