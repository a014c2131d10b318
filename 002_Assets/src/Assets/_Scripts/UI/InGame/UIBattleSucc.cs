/*
 * Shows the battle-won screen. SetDropCount writes the level, experience and coin texts. SetDrops
 * merges the dropped goods into one entry per item type and lists them. The SetHeroes overloads
 * each build BattleSuccHeroData entries from a different source, then hand them to the list
 * overload, which fills the hero grid. Continue opens the loading UI with scene 2.
 */
using System;
using System.Collections.Generic;
using proto;
using UnityEngine;

public class UIBattleSucc : UIPanelBase
{
	
    public tk2dUIItem ButtonContinue;

    public GridLayout Drops;

    public GridLayout Heroes;

    public TextMesh TextLevel;

    public TextMesh TextExp;

    public TextMesh TextCoin;

    private int _player_level;

    private int _player_exp;

    private int _player_coin;

    protected override void _Awake()
    {
        base._Awake();
        ButtonContinue.OnClick += OnButtonBackClick;
    }


    private void OnButtonBackClick()
    {
		(mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading, (int)LayerDepth.NormalUI) as UILoading)
            .LoadScene(2);
    }

    public void SetDropCount(int player_level, int player_exp, int player_coin)
    {
        _player_level = player_level;
        _player_exp = player_exp;
        _player_coin = player_coin;
        TextLevel.text = string.Format("Lv.{0}", _player_level.ToString());
        TextExp.text = "+" +_player_exp.ToString();
        TextCoin.text = _player_coin.ToString();
    }

    public void SetDrops(List<p_dungeon_drops> list)
    {
        // A null list is treated as no drops, so the grid is still set, just empty.
        if (list == null)
        {
            list = new List<p_dungeon_drops>();
        }
        var it = list.GetEnumerator();
        var g = new System.Collections.Generic.Dictionary<int, GoodsNode>();
        while (it.MoveNext())
        {
            GoodsNode node = null;
            // Drops with the same goods id are merged into one node. For example, id 101 with 2
            // and id 101 with 3 give a single node with Number 5.
            if (g.TryGetValue(it.Current.goods_tid, out node))
            {
                node.Number += it.Current.num;
            }
            else
            {
                var gn = new GoodsNode();

                gn = gn.Init(1, 
                    it.Current.goods_tid, 
                    it.Current.num, 
                    0, 
                    1, 
                    0,
                    mySingleton<MyGoodsManager>.Instance.GetGoodsConfig(it.Current.goods_tid),
					-1
                );
                g.Add(it.Current.goods_tid, gn);
            }
        }
        it.Dispose();

        var drops = new List<IGridDataHolder>();
        var nodes = g.Values.GetEnumerator();
        while (nodes.MoveNext())
        {
            drops.Add(nodes.Current);
        }
        nodes.Dispose();

        // The comparison returns gy minus gx, so drops are sorted by TypeId in descending order.
        drops.Sort((IGridDataHolder gx, IGridDataHolder gy) =>
        {
            return (gy as GoodsNode).TypeId - (gx as GoodsNode).TypeId;
        });

        Drops.SetData(drops);

		// After the drops are shown, the backpack goods list is requested from the goods
		// controller.
		mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);


    }

    /// <summary>
    /// These reply records become new_heroData, and the hero manager's current data is kept as
    /// heroData. The grid item uses both to show experience gained.
    /// </summary>
    public void SetHeroes(List<p_hero> list)
    {
        var items = new List<BattleSuccHeroData>();
        foreach (var p in list)
        {
            // Each id is assumed to be known to the hero manager. Unlike the int[] overload, this
            // one has no null check.
            var fi = mySingleton<MyHeroManager>.Instance.getHeroInfo(p.id);
            var d = new BattleSuccHeroData()
            {
                heroConfig = fi.heroConfig,
                heroData = fi.heroData,
                new_heroData = p
            };
            items.Add(d);
        }
        SetHeroes(items);
    }

    public void SetHeroes(List<Hero> heroes)
    {
        var items = new List<BattleSuccHeroData>();
        foreach (var p in heroes)
        {
            var fi = mySingleton<MyHeroManager>.Instance.getHeroInfo(p.id);
            var d = new BattleSuccHeroData()
            {
                heroConfig = fi.heroConfig,
                heroData = fi.heroData
            };
            items.Add(d);
        }
        SetHeroes(items);
    }

    public void SetHeroes(List<HeroInfo> heroes)
    {
        var items = new List<BattleSuccHeroData>();
        foreach (var p in heroes)
        {
            var d = new BattleSuccHeroData()
            {
                heroConfig = p.heroConfig,
                heroData = p.heroData
            };
            items.Add(d);
        }
        SetHeroes(items);
    }

    /// <summary>
    /// The list is copied into IGridDataHolder entries because that is the grid's element type.
    /// ManualUpdate is called straight after SetData.
    /// </summary>
    public void SetHeroes(List<BattleSuccHeroData> list)
    {
        var mlist = new List<IGridDataHolder>();
        list.ForEach((data) =>
        {
            mlist.Add(data);
        });
        Heroes.SetData(mlist);
        Heroes.ManualUpdate();
    }

    public void SetHeroes(int[] p)
    {
        var list = new List<BattleSuccHeroData>();
        foreach (int id in p)
        {
            // Ids the hero manager does not know are skipped.
            var h = mySingleton<MyHeroManager>.Instance.getHeroInfo(id);
            if (h != null)
            {
                var d = new BattleSuccHeroData()
                {
                    heroConfig = h.heroConfig,
                    heroData = h.heroData
                };
                list.Add(d);
            }
        }
        SetHeroes(list);
    }
}
