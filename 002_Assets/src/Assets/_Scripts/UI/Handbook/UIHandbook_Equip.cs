/*
 * Shows the handbook page for one equipment type, which arrives as a GoodsTypeCollection through
 * SetData. Refresh fills the detail tab with the base and suit properties, the icons, the fragment
 * source, the description, the heroes who may wear it and a grid of owned pieces. It also hands
 * the id and name to GainContent, which builds the sources tab. The gain button, ShowGain,
 * ShowDetail and Backwards all switch tabs by setting SelectedIndex, which fires OnTabChange to
 * slide Container. _goodsTypeCollection is the state every step reads, so Refresh does nothing
 * until SetData has stored a collection.
 */
using System.Collections.Generic;
using System.Text;
using Holoville.HOTween;
using UnityEngine;

public class UIHandbook_Equip : UIPanelBase, IGoodsModule, IBackwards, UIHandBook.IHandbookDetails
{
    public tk2dUIToggleButtonGroup TabButton;
    public UIHandbook_Gain GainContent;
    public Transform Container;
    public TextMesh EquipName;
    public TextMesh Property;
    public TextMesh EquipDescLabel;
    public TextMesh EquipDesc;
    public TextMesh EquipSuitableLabel;
    public TextMesh EquipSuitable;
    public TextMesh SuitLabel;
    public TextMesh SuitProperty;
    public TextMesh TextGain;
    public TextMesh TextOwned;
    public GridLayout Content_Heroes;
    public tk2dUIItem ButtonGain;
    public GridLayout OwnedEquips;
    public UIGoodsItem Icon;
    public UIGoodsItem FragmentIcon;
    public UIGoodsItem EquipIcon;

    public GameObject Container_Suits;
    public GameObject Container_Descs;

    private GoodsTypeCollection _goodsTypeCollection;
    private List<IGridDataHolder> list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        TextGain.text = mySingleton<MyLanguageManager>.Instance.GetSysText("handbook_label_gainequip");
        EquipDescLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("handbook_label_equipdesc");
        EquipSuitableLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("handbook_label_suitable");
        TextOwned.text = mySingleton<MyLanguageManager>.Instance.GetSysText("handbook_label_owned");
        SuitLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("specified_suitdesc");
        // Setting SelectedIndex fires OnChange, so this click also runs the slide in OnTabChange.
        ButtonGain.OnClick += () => { TabButton.SelectedIndex = 1; };
        TabButton.OnChange += OnTabChange;
    }

    private void OnTabChange(tk2dUIToggleButtonGroup obj)
    {
        // Killing the running tween first stops two quick tab switches from driving localPosition
        // at once.
        HOTween.Kill(Container);
        // Each tab is 720 units wide: index 0 slides to x 0 and index 1 to x -720, keeping z.
        HOTween.To(Container, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-720 * obj.SelectedIndex, 0, Container.localPosition.z)));
        // Entering the sources tab scrolls both of GainContent's lists back to their start.
        if (obj.SelectedIndex == 1)
        {
            GainContent.Content_Dungeons.ScrollableArea.Value = 0f;
            GainContent.Content_Ways.ScrollableArea.Value = 0f;
        }
    }

    public void SetData(IGridDataHolder data)
    {
        // A holder of any other type leaves the field null, and Refresh then returns at once.
        _goodsTypeCollection = data as GoodsTypeCollection;
        Refresh();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public IGridDataHolder Data
    {
        get { return _goodsTypeCollection; }
    }

    public void Refresh()
    {
        if (_goodsTypeCollection == null)
        {
            return;
        }

        SetEquipProperty();

        EquipName.text = _goodsTypeCollection.Config.name;
        GainContent.SetQuery(_goodsTypeCollection.Config.id, _goodsTypeCollection.Config.name);

        EquipDesc.text = StringUtil.WarpWord(_goodsTypeCollection.Config.desc, 34);

        var sb = new StringBuilder();
        // The first rule that applies sets the suitable heroes: a dedicated hero's name, then one
        // localized line per hero_type entry, else the herocareer_0 text. For example, hero_type
        // {2, 3} gives the texts for herocareer_2 and herocareer_3 on two lines.
        if (_goodsTypeCollection.Config.hero_tid > 0)
        {
            var config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(_goodsTypeCollection.Config.hero_tid);
            sb.AppendLine(config.name);
        }
        else if (_goodsTypeCollection.Config.hero_type != null && _goodsTypeCollection.Config.hero_type.Length > 0)
        {
            foreach (var heroType in _goodsTypeCollection.Config.hero_type)
            {
                sb.AppendLine(mySingleton<MyLanguageManager>.Instance.GetSysText("herocareer_" + heroType));
            }
        }
        else
        {
            sb.AppendLine(mySingleton<MyLanguageManager>.Instance.GetSysText("herocareer_" + 0));
        }

        EquipSuitable.text = sb.ToString();

        // Both the backing list and the grid are cleared so no entries from the previous equipment
        // remain.
        list.Clear();
        Content_Heroes.Clear();
        // Hero-dedicated equipment lists the same hero's other equipment types through AddEquips.
        // Any other equipment lists this collection's own nodes.
        if (_goodsTypeCollection.Config.hero_tid > 0)
        {
            MyGoodsManager.Instance.ForEachCollections(AddEquips);
        }
        else
        {
            foreach (var node in _goodsTypeCollection.List)
            {
                list.Add(node);
            }
        }

        //排序
        list.Sort((x, y) =>
        {
            var nodeX = x as GoodsNode;
            var nodeY = y as GoodsNode;
            // Sorts by descending HeroID: HeroIDs 5, 0, 2 end up as 5, 2, 0, so nodes with a
            // positive HeroID come before nodes with 0.
            return nodeY.HeroID - nodeX.HeroID;
        });

        Content_Heroes.SetData(list);
    }

	//专用装备当有相应锻造条件的装备被合成后，此处仍能够显示该专用装备
    private void AddEquips(GoodsTypeCollection node)
    {
        if (node.Config.hero_tid == _goodsTypeCollection.Config.hero_tid && node.Config.id != _goodsTypeCollection.Config.id)
        {
            if (node.Count > 0)
            {
                foreach (var goodsNode in node.List)
                {
                    list.Add(goodsNode);
                }
            }
            else
            {
                list.Add(new GoodsNode().Init(0, node.Config.id, 0, 0, 1, 0, node.Config, 0));
            }
        }
    }

    private void SetEquipProperty()
    {
        var propertyCount = _goodsTypeCollection.Config.attr_type.Count;
        // Builds a node from the config and this collection's Count, so the shared description and
        // icon helpers can render a type even when it has no real instance.
        var goodsNode = new GoodsNode().Init(0, _goodsTypeCollection.Config.id, _goodsTypeCollection.Count, 0, 1, 0, _goodsTypeCollection.Config, -1);
        Property.text = GameUtility.GetBaseEquipPropDesc(goodsNode, "{0}+{1}");

        // With a suit, the suit block is shown and the description block moves down 80 to make
        // room; without one, the description block goes back to the origin.
        if (goodsNode.Config.suit_id > 0)
        {
            SuitProperty.text = GameUtility.GetSuitPropDesc(goodsNode, null, "{0}", "{0}");
            Container_Suits.SetActive(true);
            Container_Descs.transform.localPosition = new Vector3(0, -80);
        }
        else
        {
            Container_Descs.transform.localPosition = Vector3.zero;
            Container_Suits.SetActive(false);
        }

        Icon.SetData(goodsNode);

        //合成材料（碎片）
        if (_goodsTypeCollection.ComposeConfig == null || _goodsTypeCollection.ComposeConfig.collections.Length == 0 || mySingleton<MyDungeonManager>.Instance.GetDropQuery(_goodsTypeCollection.ComposeConfig.collections[0].Config.id).Count == 0)
        {
            EquipIcon.gameObject.SetActive(false);
            FragmentIcon.gameObject.SetActive(false);
        }
        else
        {
            EquipIcon.gameObject.SetActive(true);
            FragmentIcon.gameObject.SetActive(true);
            EquipIcon.SetData(goodsNode);
            var collection = _goodsTypeCollection.ComposeConfig.collections[0];
            FragmentIcon.SetData(new GoodsNode().Init(0, collection.Config.id, 0, 0, 1, 0, collection.Config, -1));
        }
    }

    /// <summary>
    /// From the sources tab, this goes back to details and returns true. On the detail tab it
    /// returns false and leaves the back press unhandled here.
    /// </summary>
    public bool Backwards()
    {
        if (TabButton.SelectedIndex > 0)
        {
            TabButton.SelectedIndex = 0;
            return true;
        }

        return false;
    }

    public void ShowGain()
    {
        TabButton.SelectedIndex = 1;
    } 

    public void ShowDetail()
    {
        TabButton.SelectedIndex = 0;
    }

    /// <summary>
    /// Rebuilds the whole page from the current collection, and does nothing before SetData.
    /// </summary>
    public void UpdateGoodsModule()
    {
        Refresh();
    }
}
