/*
 * Rebuilds its children from scratch on each SetData. Old clones are destroyed, then one clone of
 * the hidden Template per data item is made beside it. ManualUpdate places the clones row by row
 * from the Template's position, and item clicks are forwarded through OnItemClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网格：每个数据实例化一个Template（放在Template旁边），每行Column个，间隔ItemSize
/// </summary>
public class GridLayout : MonoBehaviour
{
    public UIGridItem Template;
    public tk2dUIScrollableArea ScrollableArea;
    public int Column = 1;
    public Vector2 ItemSize = new Vector2(100f, 100f);

    public event Action<UIGridItem> OnItemClick;

    private readonly List<UIGridItem> _items = new List<UIGridItem>();
    private readonly List<IGridDataHolder> _data = new List<IGridDataHolder>();

    public List<UIGridItem> Items
    {
        get { return _items; }
    }

    public Vector2 AreaSize { get; private set; }

    void Awake()
    {
        // Hidden so the template itself never shows; each clone is activated as it is made.
        Template.gameObject.SetActive(false);
    }

    public void SetData(List<IGridDataHolder> data, object userData = null)
    {
        Clear();
        _data.AddRange(data);
        for (int i = 0; i < _data.Count; ++i)
        {
            UIGridItem item = Instantiate(Template) as UIGridItem;
            item.name = "Item" + i;
            item.transform.parent = Template.transform.parent;
            item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            item.Index = i;
            item.UserData = userData;
            item.OnClick = OnGridItemClick;
            item.SetData(_data[i]);
            _items.Add(item);
        }
        ManualUpdate();
    }

    // 立即排列
    public void ManualUpdate()
    {
        Vector3 origin = Template.transform.localPosition;
        for (int i = 0; i < _items.Count; ++i)
        {
            // i % Column picks the column and i / Column the row going down: with Column 3 and
            // size 100, item 4 sits at (+100, -100).
            _items[i].transform.localPosition = new Vector3(origin.x + i % Column * ItemSize.x, origin.y - i / Column * ItemSize.y, origin.z);
        }
        // Ceiling division: 7 items in 3 columns give 3 rows and an AreaSize of 300 by 300; an
        // empty grid gives zero size.
        int rows = (_items.Count + Column - 1) / Column;
        AreaSize = new Vector2(Mathf.Min(_items.Count, Column) * ItemSize.x, rows * ItemSize.y);
    }

    // 用原数据重新显示每一项
    public void Refresh()
    {
        for (int i = 0; i < _items.Count; ++i)
        {
            // Relies on _items and _data staying the same length, which SetData and Clear keep.
            _items[i].SetData(_data[i]);
        }
    }

    public void Clear()
    {
        foreach (UIGridItem item in _items)
        {
            Destroy(item.gameObject);
        }
        _items.Clear();
        _data.Clear();
    }

    void OnGridItemClick(UIGridItem item)
    {
        if (OnItemClick != null)
        {
            OnItemClick(item);
        }
    }
}
