/*
 * Wraps a server arena target so the grid can hold it, and draws one target row. The row shows the
 * head, the formatted rank line and a nested grid of the target's heroes. A click passes the row
 * to the grid's click handler.
 */
using UnityEngine;

/// <summary>
/// Grid holder for one server arena target.
/// </summary>
public class UIArenaTargetData : IGridDataHolder
{
    public proto.t_arena_target data;
}

/// <summary>A target of the arena: head, rank, name, level, force and heroes; a click shows the player's tip.</summary>
public class UIArenaTargetItem : UIGridItem
{
    public tk2dUIItem UIItem;
    public tk2dSprite Head;
    public TextMesh Name;
    public GridLayout Heroes;

    /// <summary>
    /// Exposed so a click handler can read which target was clicked.
    /// </summary>
    public UIArenaTargetData Data { get; private set; }

    void Awake()
    {
        UIItem.OnClick += delegate() { OnClick(this); };
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        Data = data as UIArenaTargetData;
        proto.t_arena_target target = Data.data;
        Head.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + target.avatar);
        Name.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_target"), target.rank, target.nick, target.level, target.force);
        // Builds HeroBaseData from each server hero, looking up its config by tid, so the nested
        // grid gets id, tid, level and config.
        Heroes.SetData(target.heros.ConvertAll<IGridDataHolder>(h => new HeroBaseData { id = h.hero_id, tid = h.hero_tid, level = h.level,
            config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(h.hero_tid) }));
    }
}
