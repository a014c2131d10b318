using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 布阵: team selection for a battle. Lists the player's heroes with the formation of the battle's type chosen; a click
/// adds or removes a hero (up to five); Enter keeps the formation and hands its hero ids to the caller.
/// </summary>
public class UIEmbattle : UIPanelBase
{
    /// <summary>
    /// Team size cap; clicks past it are ignored and the count label shows it.
    /// </summary>
    public const int MaxHeroes = 5;

    public GridLayout Heroes;
    public TextMesh TextCount;
    public tk2dUIItem ButtonEnter;

    private BattleType _type;
    private Action<int[]> _onEnter;
    private readonly List<int> _team = new List<int>();

    protected override void _Awake()
    {
        base._Awake();
        Heroes.OnItemClick += OnHeroClick;
        ButtonEnter.OnClick += OnEnterClick;
    }

    // the maze also passes (10, null, true), which the team choice does not use
    public void SetEmbattle(BattleType type, Action<int[]> onEnter, int arg = 0, object data = null, bool flag = false)
    {
        _type = type;
        _onEnter = onEnter;
        _team.Clear();
        // Formation slots of zero or less are empty and are dropped, so the team holds only hero
        // ids.
        foreach (int id in mySingleton<MyHeroManager>.Instance.GetFormation(type))
        {
            if (id > 0)
                _team.Add(id);
        }
        List<IGridDataHolder> heroes = new List<IGridDataHolder>();
        // Heroes without heroData are left out, since the item reads level and stars from it.
        foreach (HeroInfo hero in mySingleton<MyHeroManager>.Instance.GetHeroList().Values)
        {
            if (hero.heroData != null)
                heroes.Add(hero);
        }
        // The team list is the grid's user data; clicks change it in place, so Refresh redraws the
        // marks.
        Heroes.SetData(heroes, _team);
        TextCount.text = _team.Count + "/" + MaxHeroes;
    }

    private void OnHeroClick(UIGridItem item)
    {
        int id = (item as UIEmbattleHeroItem).Hero.id;
        // A click toggles: a member leaves, and a new hero joins only while fewer than five are
        // in.
        if (_team.Contains(id))
            _team.Remove(id);
        else if (_team.Count < MaxHeroes)
            _team.Add(id);
        Heroes.Refresh();
        TextCount.text = _team.Count + "/" + MaxHeroes;
    }

    private void OnEnterClick()
    {
        // An empty team gets a tip; the formation and the callback are left alone.
        if (_team.Count == 0)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("embattle_noheroes"));
            return;
        }
        int[] heroes = _team.ToArray();
        // The formation is saved before the caller gets the ids, in selection order.
        mySingleton<MyHeroManager>.Instance.SetHeroFormation(_type, heroes);
        _onEnter(heroes);
    }
}
