/// <summary>
/// 副本怪物: the head of a monster of a dungeon (in the entry's monster list, or its boss).
/// </summary>
public class UIDungeonMonsterItem : UIGridItem
{
    public tk2dSprite Icon;

    protected override void DoSetData(IGridDataHolder data)
    {
        // Data must be a MonsterConfig; its icon number names the sprite in the hero head atlas.
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + (data as MonsterConfig).icon);
    }
}
