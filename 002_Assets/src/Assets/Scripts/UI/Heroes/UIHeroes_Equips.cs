/*
 * Shows one hero's equipment panel. It lists the items of a chosen subtype in a sorted grid, shows
 * details of the current or compared item, and opens the blacksmith on the strengthen, upgrade or
 * resolve tab. SetHero, SetEquip and tab changes schedule a rebuild through a short-delay
 * coroutine. SetCurrentEquip and SetCompareEquip schedule the detail refresh the same way, so a
 * burst of calls collapses into one update. The grid holds owned items not worn by this hero plus
 * placeholder entries built from goods configs, and a suggested replacement is handed to the grid.
 * Grid clicks go out through OnSelectEquip, and the panel is registered as a tutorial activator
 * while enabled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using proto;
using Holoville.HOTween;

public class UIHeroes_Equips : UIMovingSubBase, ITutorialActivator, IHeroesSubPanel
{
    public GridLayout EquipList;

    public GameObject DetailContainer;

    public GameObject Buttons;

    public GameObject EquipObject;

    public GameObject FragmentObject;

    public tk2dUIItem ButtonStrengthen;
    public tk2dUIItem ButtonUpgrade;
    public tk2dUIItem ButtonResolve;
    
    public UIGoodsItem Icon;
    public tk2dUIToggleButtonGroup TabButton;
    public TextMesh EquipName;
    public TextMesh EquipedRole;
    public TextMesh LabelProperty;
    public TextMesh Property;
    
    public TextMesh LabelStrengthen;
    public TextMesh LabelUpgrade;
    public TextMesh LabelResolve;
    
    public TextMesh LabelAllEquips;
    public TextMesh LabelSuitableEquips;
    public TextMesh LabelSpecifiedEquips;
    
    public event Action<UIHeroes_EquipsGoods> OnSelectEquip;
    
    HeroInfo _HeroInfo;
    
    List<IGridDataHolder> _list = new List<IGridDataHolder>();
        
    int _subType;
    
    GoodsNode _currentEquip;    
    /// <summary>
    /// When set, the compared item takes precedence over _currentEquip in the detail view and for
    /// all three blacksmith buttons.
    /// </summary>
    GoodsNode _compareEquip;
    
    /// <summary>
    /// Hex RGBA text colors indexed by a hero config's numeric color; index 0 is empty.
    /// </summary>
    string[] _heroColors = new string[] 
    {
        string.Empty,
            "ffffffff",
            "199409ff",
            "0a77a4ff",
            "990fb2ff",
            "e9640cff"
    };
    
    protected override void _Awake()
    {
        base._Awake();
        TabButton.OnChange += OnTabChange;
        EquipList.OnItemClick += OnEquipSelected;
        ButtonStrengthen.OnClick += OnStrengthenClick;
        ButtonUpgrade.OnClick += OnUpgradeClick;
        ButtonResolve.OnClick += OnResolveClick;
        LabelAllEquips.text = MyLanguageManager.Instance.GetSysText("heroes_equip_all");
        LabelSuitableEquips.text = MyLanguageManager.Instance.GetSysText("heroes_equip_suitable");
        LabelStrengthen.text = MyLanguageManager.Instance.GetSysText("heroes_equip_stren");
        LabelUpgrade.text = MyLanguageManager.Instance.GetSysText("heroes_equip_upgrade");
        LabelProperty.text = MyLanguageManager.Instance.GetSysText("heroes_equip_proplabel");
        LabelResolve.text = MyLanguageManager.Instance.GetSysText("equip_resolve_label");
        LabelSpecifiedEquips.text = MyLanguageManager.Instance.GetSysText("heroes_equip_specified");
    }
    
    private void OnResolveClick()
    {
        // Acts on the compared item if there is one, else on the current item. The blacksmith
        // opens on tab 2 here, tab 1 for upgrade and tab 0 for strengthen.
        GoodsNode goods = _compareEquip ?? _currentEquip;
        
        MyUIManager.Instance.UI_Control.CreateLayer();
        UIBlacksmith ui = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        ui.SetTab(2);
        ui.SetEquip(goods);
    }

    private void OnUpgradeClick()
    {
        GoodsNode goods = _compareEquip ?? _currentEquip;

        MyUIManager.Instance.UI_Control.CreateLayer();
        UIBlacksmith ui = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        ui.SetTab(1);
        ui.SetEquip(goods);
    }
    
    private void OnStrengthenClick()
    {
        GoodsNode goods = _compareEquip ?? _currentEquip;
        
        MyUIManager.Instance.UI_Control.CreateLayer();
        UIBlacksmith ui = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Blacksmith) as UIBlacksmith;
        ui.SetTab(0);
        ui.SetEquip(goods);
    }
        
    protected override void _OnDeactived()
    {
        base._OnDeactived();
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        
        MyTutorialManager.Instance.RegisterTutorialUI(this);
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        
        MyTutorialManager.Instance.UnregisterTutorialUI(this);
    }
    
    public void ClearSelected()
    {
        if (OnSelectEquip != null)
        {
            OnSelectEquip(null);
        }
    }

    private void OnEquipSelected(UIGridItem obj)
    {
        UIHeroes_EquipsGoods goods = obj as UIHeroes_EquipsGoods;
        if (OnSelectEquip != null)
            OnSelectEquip(goods);
    }

    private void OnTabChange(tk2dUIToggleButtonGroup obj)
    {        
        DoDelayRefresh();
    }
    
    public void SetEquip(int subType)
    {        
        // Setting the subtype only schedules a rebuild.
        _subType = subType;
        DoDelayRefresh();
    }
    
    public void SetHero(HeroInfo info)
    {
        _HeroInfo = info;
        DoDelayRefresh();
    }
    
    void DoDelayRefresh()
    {
        // Stopping the coroutine by name cancels a pending DelayRefresh, so calls made within 0.01
        // seconds of each other end in a single Refresh.
        StopCoroutine("DelayRefresh");
        StartCoroutine("DelayRefresh");        
    }

    IEnumerator DelayRefresh()
    {
        yield return new WaitForSeconds(0.01f);
        Refresh();
    }

    protected override void _RefreshSubUI()
    {   
        // The detail view is rescheduled first, so it updates even when no hero is set and the
        // list rebuild below is skipped.
        StopCoroutine("DelayUpdateEquipProperty");
        StartCoroutine("DelayUpdateEquipProperty");
		
		
		// Each blacksmith button is shown only if its EquipAction feature is enabled for the
		// blacksmith UI.
		ButtonStrengthen.gameObject.SetActive( MyFeatureManager.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith,(int)EquipAction.Strengthen));
		ButtonUpgrade.gameObject.SetActive( MyFeatureManager.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith,(int)EquipAction.Evolution));
        ButtonResolve.gameObject.SetActive(MyFeatureManager.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, (int)EquipAction.Resolve));
		
		
        if (_HeroInfo == null)
            return;
        
        
        
        
        _list.Clear();        
        // Keeps collections of equip type with the selected subtype whose hero_tid is 0 or this
        // hero's config id.
        MyGoodsManager.Instance.ForEachCollections((collection) =>
                                          {                                             
                                              if (_HeroInfo == null)
                                              {
                                                  return;
                                              }
                                              if (collection.Config.type != GoodsType.Equip)
                                              {
                                                  return;
                                              }
                                              if (collection.Config.subtype != _subType)
                                              {
                                                  return;
                                              }
                                              
                                              if (collection.Config.hero_tid > 0 && collection.Config.hero_tid != _HeroInfo.heroConfig.id)
                                              {
                                                  return;
                                              }
                                              // Tab 2 keeps only collections bound to this hero's
                                              // config. It lists owned pieces not on this hero and
                                              // adds no placeholders.
                                              if(TabButton.SelectedIndex == 2)
                                              {
                                                  if (collection.Config.hero_tid == _HeroInfo.heroConfig.id)
                                                  {                                     
                                                      using (var iter = collection.List.GetEnumerator())
                                                      {                                                     
                                                          while (iter.MoveNext())
                                                          {
                                                              if (iter.Current.HeroID == _HeroInfo.id)
                                                                  continue;                                                  
                                                              _list.Add(new UIHeroes_EquipsGoods.Data {Config = iter.Current.Config, Node = iter.Current});
                                                          }                                                     
                                                      }                                 
                                                  }
                                              }else if (TabButton.SelectedIndex == 0 || collection.Config.FitForCareer(_HeroInfo.heroConfig.cicon ))
                                              {                                   
                                                  // Tab 0 takes every remaining collection, and any
                                                  // other tab only those that fit the hero's cicon.
                                                  // Pieces already on this hero are skipped.
                                                  if (collection.Count > 0)
                                                  {                                     
                                                      using (var iter = collection.List.GetEnumerator())
                                                      {                                                     
                                                          while (iter.MoveNext())
                                                          {
                                                              if (iter.Current.HeroID == _HeroInfo.id)
                                                                  continue;
                                                              
                                                              _list.Add(new UIHeroes_EquipsGoods.Data {Config = iter.Current.Config, Node = iter.Current});
                                                          }                                                     
                                                      }                                 
                                                  }
													// One placeholder can follow the owned pieces. A
													// collection with a compose config whose max_count
													// is positive gets one built with 0 as Init's third
													// argument. Otherwise a collection with nothing
													// owned gets one built with -1. UIHeroes_EquipsGoods
													// shows a fragment counter when a placeholder's
													// Number is 0 and a mask otherwise.
													if(collection.ComposeConfig != null && collection.ComposeConfig.max_count > 0)
													{
                                                     _list.Add(new UIHeroes_EquipsGoods.Data{Config = collection.Config, SimulateGoods = new GoodsNode().Init(0,collection.Config.id,0,0,1,0,collection.Config) });
													}else
													{
														if( collection.Count == 0)
														{
                                                        	_list.Add(new UIHeroes_EquipsGoods.Data{Config = collection.Config, SimulateGoods = new GoodsNode().Init(0,collection.Config.id,-1,0,1,0,collection.Config) });
														}
													}
                                              }
                                          });
        // The suggested replacement is kept only when there is no current equip or CompareWith
        // returns a positive value. It is handed to the grid along with the sorted list.
        GoodsNode goods = MyGoodsManager.Instance.BestEquipReplace(_subType, _currentEquip);
        if (goods != null && (_currentEquip == null || _currentEquip.CompareWith(goods) > 0))
        {
            
        }else
        {
            goods = null;
        }        
        _list.Sort(EquipSortComparar);        
        EquipList.SetData(_list, goods);
        
        // The previous scroll tween is killed so two tweens never drive Value at once; the list
        // then scrolls to Value 0 over 0.4 seconds.
        HOTween.Kill(EquipList.ScrollableArea);
        HOTween.To(EquipList.ScrollableArea, 0.4f, new TweenParms().Prop("Value", 0).Ease(EaseType.Linear));
    }

    int EquipSortComparar (IGridDataHolder x, IGridDataHolder y)
    {
        UIHeroes_EquipsGoods.Data a = x as UIHeroes_EquipsGoods.Data;
        UIHeroes_EquipsGoods.Data b = y as UIHeroes_EquipsGoods.Data;
        int result = 0;
        // Real items sort before placeholders.
        if (a.Node != null || b.Node != null)
        {
            if (a.Node == null || b.Node == null)
            {
                if (a.Node != null) return -1;
                if (b.Node != null) return 1;
            }
        }
        if (a.Node != null && b.Node != null)
        {            
            // The difference is negative when a is unworn (HeroID 0) and b is worn, so unworn
            // items come first. When both are worn by different heroes, the one whose hero has
            // more BattlePower comes first. Example: a on a hero with 900 power and b on one with
            // 1500 gives 1500 - 900 = 600, so b precedes a.
            result = a.Node.HeroID - b.Node.HeroID;
            
            if (result != 0 && b.Node.HeroID > 0 && a.Node.HeroID > 0)
            {
                result = b.Node.LocateHero.BattlePower - a.Node.LocateHero.BattlePower;
            }
            // When the hero order ties and both share a config, higher star and then higher
            // strengthen come first.
            if (result == 0 && a.Config.id == b.Config.id)
            {
                result = b.Node.Star - a.Node.Star;                
                if (result == 0)
                {
                    result = b.Node.Strengthen - a.Node.Strengthen;                   
                }                
            }
        }
        // Remaining ties fall back to higher color, then higher config id, then a higher Number
        // for two placeholders, then a higher node Id for two real items.
        if(result == 0)        
        {
            result = (int)b.Config.color - (int)a.Config.color;
        }
        if (result == 0)
        {
            result = b.Config.id - a.Config.id;
        }
        if (result == 0 && b.SimulateGoods != null && a.SimulateGoods != null)
            result = b.SimulateGoods.Number - a.SimulateGoods.Number;
        if (result == 0 && a.Node != null && b.Node != null)
            result = b.Node.Id - a.Node.Id; 
        return result;             
    }
    
    public HeroInfo Info
    {
        get { return _HeroInfo; }
    }

    public void SetCurrentEquip(GoodsNode goods)
    {         
        _currentEquip = goods;
        
        StopCoroutine("DelayUpdateEquipProperty");
        StartCoroutine("DelayUpdateEquipProperty");
    }
    
    public void SetCompareEquip(GoodsNode goods)
    {
        _compareEquip = goods;
        
        StopCoroutine("DelayUpdateEquipProperty");
        StartCoroutine("DelayUpdateEquipProperty");
    }
    
    
    IEnumerator DelayUpdateEquipProperty()
    {
        yield return new WaitForSeconds(0.01f);
        UpdateEquipProperty();
    }

    public void UpdateEquipProperty()
    {     
        // The compared item wins over the current one; with neither set, the detail area is
        // hidden.
        if (_compareEquip != null)
        {
            DetailContainer.SetActive(true);
            
            // A positive Id marks an owned item. Id 0 is a placeholder, shown in the fragment
            // layout with no wearer text.
            if (_compareEquip.Id > 0)
            {
                FragmentObject.SetActive(false);
                EquipObject.SetActive(true);
                
                if (_compareEquip.HeroID > 0)
                {
                    // The wearer's name is colored from _heroColors by its config color and placed
                    // on a new indented line inside the equip_equipped text.
                    EquipedRole.text = string.Format(MyLanguageManager.Instance.GetSysText("equip_equipped"), string.Format("\n  <color=#{0}>{1}</color>", _heroColors[(int)_compareEquip.LocateHero.heroConfig.color], _compareEquip.LocateHero.heroConfig.name));
                }else
                {
                    EquipedRole.text = string.Empty;
                }
                // The action buttons are hidden for the fashion and ornament subtypes.
                Buttons.SetActive(_compareEquip.Config.subtype != (int)proto.EquipType.fashion && _compareEquip.Config.subtype != (int)proto.EquipType.ornament);
            }else
            {
                EquipedRole.text = string.Empty;
                
                FragmentObject.SetActive(true);
                EquipObject.SetActive(false);
            }
            
            EquipName.text = _compareEquip.Config.name;            
            SetEquipProperty(_compareEquip);
        }else if (_currentEquip != null)
        {
            DetailContainer.SetActive(true);
            FragmentObject.SetActive(false);
            EquipObject.SetActive(true);
            
            EquipName.text = _currentEquip.Config.name;
            EquipedRole.text = string.Empty;
            Buttons.SetActive(_currentEquip.Config.subtype != (int)proto.EquipType.fashion && _currentEquip.Config.subtype != (int)proto.EquipType.ornament);
            SetEquipProperty(_currentEquip);
        }else
        {
            DetailContainer.SetActive(false);
        }       
    }

    private void SetEquipProperty(GoodsNode node)
    {   
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(GameUtility.GetBaseEquipPropDesc(node,"{0}+{1}").Trim());
        if (node.Config.suit_id > 0)
        {
            for (int i = sb.ToString().Split('\n').Length; i <= 3 ; ++i)
            {
                sb.AppendLine();
            }            
            sb.AppendLine(GameUtility.GetSuitPropDesc(node,_HeroInfo, "<color=#00ff00>{0}</color>","<color=#888888>{0}</color>").Trim());            
        }
        
        Property.text = sb.ToString();        
        Icon.SetData(node);
    }
    
    public void RefreshCurrent()
    {
        UpdateEquipProperty();
        // Redraws the detail view at once, without the delay, and refreshes the grid items.
        EquipList.Refresh();
    }

    public void SelectEquip(int id, float duration = 0.4f)
    {
        HOTween.Kill(EquipList.ScrollableArea);
        for (int i = 0, count = _list.Count; i < count; ++i)
        {
            UIHeroes_EquipsGoods.Data node = _list[i] as UIHeroes_EquipsGoods.Data;
            
            if (node.Node != null && node.Node.Id == id)
            {                
                // Assumes four items per row: the row i / 4 divided by count / 4, both integer
                // divisions. With 10 entries and the match at index 6, this gives 1 / 2 = 0.5.
                // Fewer than four entries give 0.
                float offset = count / 4 == 0 ? 0f : (float)(i / 4) / (float)(count / 4);
                HOTween.To(EquipList.ScrollableArea, duration, new TweenParms().Prop("Value", offset).Ease(EaseType.EaseInQuad).OnComplete(
	                   () =>
	                   {
	                        // When the scroll ends, the grid item with the same node id is clicked
	                        // through its OnClick as if tapped.
	                        foreach(UIHeroes_EquipsGoods item in EquipList.Items)
	                        {
	                            if(item.GoodsData.Node.Id == id)
	                            {
	                                item.OnClick(item);
	                                break;
	                            }
	                        }
	                   }));
                // Only the first matching entry is used.
                break;
            }
        }
    }
    
    public TutorialActivatorID ActivatorID
    {
        get { return TutorialActivatorID.Heroes_Equips; }
    }

    public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        // Refreshes the grid, then registers two UI triggers from the first two tutorial items:
        // the first grid entry and the action button of UIHeroes' equip menu. It expects both
        // items and at least one grid entry, and always returns true.
        int index = 0;
        EquipList.Refresh();

        TutorialTrigger_UI trigger = MyTutorialManager.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
        trigger.TriggerConfig = MyTutorialManager.Instance.GetTutorialTriggerConfig(config.items[index]);
        trigger.UIItem = (EquipList.Items[0] as UIHeroes_EquipsGoods).UIItem;
        MyTutorialManager.Instance.RegisterTrigger(trigger);  
        index++;

        trigger = MyTutorialManager.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
        trigger.TriggerConfig = MyTutorialManager.Instance.GetTutorialTriggerConfig(config.items[index]);
        trigger.UIItem = UIHeroes.Instance.MenuListEquip.UIItem_Action;
        MyTutorialManager.Instance.RegisterTrigger(trigger);  

        return true;
    }

    public void DeactiveTutorialUI()
    {
        
    }
}
