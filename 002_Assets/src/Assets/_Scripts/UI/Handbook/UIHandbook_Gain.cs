/*
 * Builds the sources tab for one goods id: a grid of dungeons that drop the goods or its first
 * compose material, and a grid of other ways to get it. SetQuery is the only entry point and
 * refills both grids on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIHandbook_Gain : MonoBehaviour
{
    public GridLayout Content_Ways;
    public GridLayout Content_Dungeons;
    public TextMesh TextName;
    public TextMesh NullDrop;
    public TextMesh NullWay;

    private int _goods_tid;
    private GoodsTypeCollection _typeCollection;
    private List<IGridDataHolder> _listQuery = new List<IGridDataHolder>();
    private List<IGridDataHolder> _listWays = new List<IGridDataHolder>();

    private void Awake()
    {
        NullDrop.text = mySingleton<MyLanguageManager>.Instance.GetSysText("drop_notfromdungeon");
    }

    public void SetQuery(int goods_tid, string name)
    {
        TextName.text = name;
        _goods_tid = goods_tid;
        _typeCollection = MyGoodsManager.Instance.GetCollection(_goods_tid);
        // With no collection for the id, only the name changes and both grids keep their previous
        // contents.
        if (_typeCollection == null)
        {
            return;
        }

        _listQuery.Clear();
        // Dungeons that drop the goods itself come first. Dungeons that drop its first compose
        // material follow, and those entries are tagged with the first compose collection instead.
        mySingleton<MyDungeonManager>.Instance.GetDropQuery(_goods_tid).ForEach(delegate(DungeonState state)
        {
            var data = new UIHandbook_DungeonItem.Data() { dungeonState = state, goodsType = _typeCollection };
            _listQuery.Add(data);
        });

        if (_typeCollection.ComposeConfig != null && _typeCollection.ComposeConfig.material_id.Length > 0)
        {
            mySingleton<MyDungeonManager>.Instance.GetDropQuery(_typeCollection.ComposeConfig.material_id[0]).ForEach(delegate(DungeonState state)
            {
                var data = new UIHandbook_DungeonItem.Data() { dungeonState = state, goodsType = _typeCollection.ComposeConfig.collections[0]};
                _listQuery.Add(data);
            });
        }

        Content_Dungeons.SetData(_listQuery);

        // An empty drop list shows the NullDrop text in place of the scroll area.
        NullDrop.gameObject.SetActive(_listQuery.Count == 0);
        Content_Dungeons.ScrollableArea.gameObject.SetActive(_listQuery.Count > 0);


        _listWays.Clear();
        var types = new List<UIHandbook_WaysItem.Type>();

        // Merges this goods' ways with those of its first compose collection, skips duplicates,
        // then sorts by enum value. For example, {Arena} merged with {Chest, Arena} gives Chest,
        // Arena.
        foreach (var type in _typeCollection.Config.query)
        {
            types.Add(type);
        }

        if (_typeCollection.ComposeConfig != null && _typeCollection.ComposeConfig.collections.Length > 0)
        {
            foreach (var type in _typeCollection.ComposeConfig.collections[0].Config.query)
            {
                if (types.Contains(type))
                {
                    continue;
                }
                
                types.Add(type);
            }
        }

        types.Sort();

        foreach (var type in types)
        {
            _listWays.Add(new UIHandbook_WaysItem.Data() { type = type });
        }

        Content_Ways.SetData(_listWays);
    }
}
