/*
 * Grid cell for one non-dungeon source in the sources tab: it shows the object for its Type and
 * opens the matching screen when clicked.
 */
using UnityEngine;

public class UIHandbook_WaysItem : UIGridItem
{
    /// <summary>
    /// These explicit values set the order UIHandbook_Gain sorts by: Chest, Tower, Arena.
    /// </summary>
    public enum Type
    {
        Chest = 1,
        Tower = 2,
        Arena = 3
    }

    public class Data : IGridDataHolder
    {
        public Type type;
    }

    public GameObject ObjectArena;
    public GameObject ObjectTower;
    public GameObject ObjectChest;
    public tk2dUIItem UIItem;

    private GameObject _current;
    private Data _data;

    private void Awake()
    {
        UIItem.OnClick += OnUIItemClick;
    }

    private void OnUIItemClick()
    {
        if (_data != null)
        {
            // Each listed type overwrites this value, and any other type returns in the default
            // case, so nothing opens for it.
            var config = UIConfig.ui_Heroes;
            switch (_data.type)
            {
                case Type.Arena:
                    config = UIConfig.ui_Arena;
                    break;
                case Type.Chest:
                    config = UIConfig.ui_Chest;
                    break;
                case Type.Tower:
                    config = UIConfig.ui_Tower;
                    break;
                default:
                    return;
            }

            mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(config); 
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as Data;
        if (_data == null)
        {
            return;
        }

        // Hides the object shown for the previous data so that a cell given new data shows a
        // single object. An unknown type leaves no object shown.
        if (_current != null)
        {
            _current.SetActive(false);
            _current = null;
        }

        switch (_data.type)
        {
            case Type.Arena:
                _current = ObjectArena;
                break;
            case Type.Chest:
                _current = ObjectChest;
                break;
            case Type.Tower:
                _current = ObjectTower;
                break;
        }

        if (_current != null)
        {
            _current.SetActive(true);
        }
    }
}
