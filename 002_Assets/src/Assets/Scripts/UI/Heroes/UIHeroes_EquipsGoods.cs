/*
 * Draws one cell of the hero equipment grid, as a real item or as a placeholder built from its
 * goods config. Real items show their icon and wearer's name. Placeholders show the config icon
 * with either a fragment tag and counter or a mask. A tint marks the cell that matches the grid's
 * UserData node, and taps go out through OnClick with this cell.
 */
using UnityEngine;
using System;
using proto;

public class UIHeroes_EquipsGoods : UIGridItem
{    
    /// <summary>
    /// Node is set for owned items and SimulateGoods for placeholders; Config is set for both.
    /// </summary>
    public class Data : IGridDataHolder
    {
        public GoodsNode Node;
        
        public GoodsConfig Config;
        
        public GoodsNode SimulateGoods;
    }
    
    public UIGoodsItem Icon;
    public TextMesh Text;
    public GameObject FragmentTag;
    public GameObject Tint;
    public GameObject Mask;

    public tk2dUIItem UIItem;
    
    Data _data;
    
    void Awake()
    {
        UIItem.OnClick += OnUIItemClick;
    }
    
    void OnUIItemClick()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }
    
    public Data GoodsData
    {
        get { return _data; }
    }
    
    protected override void DoReset()
    {
        // Clearing a cell also raises OnClick with null, so listeners see an empty selection.
        _data = null;
        
        if (OnClick != null)
        {
            OnClick(null);
        }
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as Data;
        
        if (_data == null)
            return;
        
        if (_data.Node == null)
        {
            Icon.SetData(new GoodsNode().Init(0, _data.Config.id, 0, 0, 1, 0, _data.Config));
            
            // Number 0 shows the first compose collection's count against material_num[0], such as
            // 3/10. Any exception here, such as a missing collection, hides the counter.
            if (_data.SimulateGoods.Number == 0)
            {
                Text.gameObject.SetActive(true);
                FragmentTag.SetActive(true);
                Mask.SetActive(false);
                try 
				{
	                var collection = MyGoodsManager.Instance.GetCollection(_data.Config.id);
    	            
	                Text.text = collection.ComposeConfig.collections[0].Count + "/" + collection.ComposeConfig.material_num[0];
				}catch(Exception e)
				{
					Debug.Log(e.Message);
					Text.gameObject.SetActive(false);
				}
            }else
            {
                Text.gameObject.SetActive(false);
                FragmentTag.SetActive(false);
                Mask.SetActive(true);
            }
            
        }else
        {
            FragmentTag.SetActive(false);
            Mask.SetActive(false);
            Icon.SetData(_data.Node);
            if (_data.Node.HeroID > 0)
            {
                Text.gameObject.SetActive(true);
                Text.text = _data.Node.LocateHero.heroConfig.name;
            }else
            {
                Text.gameObject.SetActive(false);
            }
        }
        GoodsNode goods = (UserData as GoodsNode);
        // Tint is on when UserData is this cell's node, or when this cell is a placeholder and
        // UserData is an unsaved node (Id 0) of the same config.
        Tint.SetActive(goods != null && (goods == _data.Node || (goods.Id == 0 && goods.TypeId == _data.Config.id && _data.Node == null)));
    }
}
