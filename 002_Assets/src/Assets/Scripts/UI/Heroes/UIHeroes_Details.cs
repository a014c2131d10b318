/*
 * Shows one hero's detail panel: name, level, score, experience, star-stone progress, stars, class
 * and frame sprites, equipped items and an animated avatar. SetHero is the entry point. It
 * compares the incoming hero with the p_hero kept from the previous call, which can play an
 * equip-on effect and a power-up text, and then fills the equips, texts and stars. LoadAvatar
 * reads _HeroInfo, so it has to follow SetHero. It builds the avatar directly or after an asset
 * bundle download. Equip slot clicks go out through OnSelected, and while the panel is enabled a
 * Heroes track-point event re-applies the equips.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIHeroes_Details : UIMovingSubBase, IHeroesSubPanel
{
    public tk2dUIItem Btn_Handbook;
    public tk2dUIItem Btn_AddStones;
    public tk2dSprite HeroNameFrame;
    
    public tk2dUIProgressBar StoneProgress;
    public TextMesh Text_HeroName;
    public TextMesh Text_Level;
    public TextMesh Text_Score;
    public TextMesh Text_Exp;
    public TextMesh Text_Stones;

    public UIStars Stars;

    /// <summary>
    /// Slot widgets, looked up by their EquipSubType; equip list position i is written to the slot
    /// whose subtype is i + 10.
    /// </summary>
    public UIHeroDetails_GoodsItem[] HeroEquips;
    
    public HeroDetailSubUI[] SubUIList;

    public GameObject AvatarContainer;
    public tk2dUIItem AvatarUIItem;

    public tk2dSprite HeroType;

	public UITextEffect Prefab_Effect;
    /// <summary>
    /// False until the star widget has been set once for the current hero: that first set skips the
    /// animation and later sets animate.
    /// </summary>
    bool _staranimation;

    public event Action<UIHeroDetails_GoodsItem> OnSelected;
    private event Action<UIHeroDetails_GoodsItem> OnEquipClick;

    private HeroInfo _HeroInfo;
    /// <summary>
    /// The p_hero held at the last SetHero call, kept so the next call can compare equip ids and
    /// battle force against it.
    /// </summary>
    private proto.p_hero _HeroData;

    private Hero _heroAvatar;
    /// <summary>
    /// Icon id of the avatar now shown, handed back to UnitFactory when it is destroyed.
    /// </summary>
    private int _avatarID;
    
    private Dictionary<int, UIHeroDetails_GoodsItem> _HeroEquipsPool = new Dictionary<int, UIHeroDetails_GoodsItem>(); 
    
	void Awake ()
	{
        OnEquipClick += OnHeroEquipClick;

        Btn_Handbook.OnClick += OnHandbookClick;
        Btn_AddStones.OnClick += OnAddStoneClick;
        foreach (UIHeroDetails_GoodsItem item in HeroEquips) 
        {                        
			// A later slot with the same EquipSubType replaces an earlier one in the map, but both
			// still get the click handler.
			_HeroEquipsPool[item.EquipSubType] = item;
            item.OnClick = OnEquipClick;
        }
        
        AvatarUIItem.OnClick += OnAvatarClick;
	}

    void OnTrackDetect(TrackPointType type)
    {
        if (type == TrackPointType.Heroes 
            && _HeroInfo != null && _HeroInfo.heroData != null)
        {
            SetEquips(_HeroInfo.heroData.equips);
        }
    }

    protected override void _OnEnable()
    {
        base._OnEnable();
        // Subscribed only while enabled and removed in _OnDisable, so a hidden panel ignores
        // track-point updates.
        MyTrackPointManager.Instance.OnTrackDetect += OnTrackDetect;
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        MyTrackPointManager.Instance.OnTrackDetect -= OnTrackDetect;
    }

    private void OnAddStoneClick()
	{
		if (_HeroInfo != null) 
		{
            int need;
			if(_HeroInfo.heroData.star < _HeroInfo.heroConfig.materials.Length)
			{
				need = _HeroInfo.heroConfig.materials[_HeroInfo.heroData.star];
			}else
			{
				need = 0;
			}
			
            MyUIManager.Instance.UI_Control.CreateLayer();
            // Opens the hero handbook for the current hero like OnHandbookClick, but also calls
            // ShowGain on it.
            UIHandbook_Hero handbook = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Hero) as UIHandbook_Hero;
            handbook.SetData(_HeroInfo);
			handbook.ShowGain();
		}      
	}
	
    /// <summary>
    /// Clears _HeroInfo but keeps _HeroData. The next SetHero for the same hero can still play the
    /// equip-on effect, but it skips the power-up text, and its stars appear without animation.
    /// </summary>
    protected override void _SetReset()
    {
        gameObject.SetActive(true);
        _staranimation = false;
		_HeroInfo = null;
		
		ClearAvatar();
    }
    
    private void OnAvatarClick()
    {
        if (_heroAvatar != null)
        {
            // Random.Range with int arguments excludes the upper bound, so an index from 1 to 8 is
            // played.
            _heroAvatar.PlayByIndex(UnityEngine.Random.Range(1, 9));
        }
    }
    
    private void OnHandbookClick()
    {
        MyUIManager.Instance.UI_Control.CreateLayer();
		UIHandbook_Hero handbook = MyUIManager.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Hero) as UIHandbook_Hero;
		handbook.SetData(_HeroInfo);
    }
    
    private void OnHeroEquipClick(UIHeroDetails_GoodsItem item)
    {       
        if (OnSelected != null)
        {
            OnSelected(item);
        }
    }
    
    /// <summary>
    /// Example: if equip position 2 changed from id 0 to id 57, the slot with EquipSubType 12 plays
    /// hero_equipon. Only the first changed position gets an effect because of the break.
    /// </summary>
    public void SetHero(HeroInfo info)
    {
        // The comparison runs only when the previous snapshot belongs to the same hero id.
        if (info != null && _HeroData != null && _HeroData.id == info.heroData.id)
        {
            int count = _HeroData.equips.Count;
            for (int i = 0; i < count; ++i)
            {
                // A position counts as newly equipped only when its id changed and the new id is
                // positive, so emptying a slot plays nothing.
                if (_HeroData.equips[i].id != info.heroData.equips[i].id && info.heroData.equips[i].id > 0)
                {
                    UIHeroDetails_GoodsItem item = _HeroEquipsPool[i + 10];
                    if (item != null)
                    {
                        var effect = UIFactory.Instance.CreateUIEffect(UIEffectType.hero_equipon);
                        effect.Play(item.transform, new Vector3(0, 0, 0));  
                    }
                    break;                    
                }
            }
            
            // _HeroInfo still holds the previous info here. If it is the same object as info, its
            // heroData may already carry new values while _HeroData keeps the older reference.
            // Example: 1200 now against 1150 before gives differ 50 for the herodetail_powerup
            // text.
            if (_HeroInfo != null && _HeroInfo.heroData.battle_force > _HeroData.battle_force && _HeroData.id == _HeroInfo.heroData.id)
            {
                int differ = _HeroInfo.heroData.battle_force - _HeroData.battle_force;

				UITextEffect fx = Instantiate(Prefab_Effect) as UITextEffect;
				fx.transform.parent = AvatarContainer.transform;
				fx.transform.localPosition = new Vector3(50, 100, 0);
				fx.Show(string.Format(MyLanguageManager.Instance.GetSysText("herodetail_powerup"),differ));
            }
            
            // Moving to a HeroInfo with another id resets the star flag, so that hero's stars
            // appear without animation.
            if (_HeroInfo == null || _HeroInfo.id != info.id)
            {
                _staranimation = false;
            }
        }
        
        // From here on the new info is current, and its fields are read without a null check.
        _HeroInfo = info;
        _HeroData = _HeroInfo.heroData;
        
        SetEquips(_HeroInfo.heroData.equips);
		SetTexts(_HeroInfo);
                
        
        // Stars are drawn on a five-star scale.
        Stars.MaxValue = 5;
        if (_staranimation)
        {
            Stars.SetValue(_HeroInfo.heroData.star);
        }else
        {
            _staranimation = true;
            Stars.SetValueWithoutAnimation(_HeroInfo.heroData.star);
        }

        if (_HeroInfo != null)
        {
            // The class sprite name is built from the config's cicon, and the name frame from the
            // numeric color.
            HeroType.SetSprite("hero_type_" + _HeroInfo.heroConfig.cicon.ToString());
        }

        HeroNameFrame.SetSprite("herodetail_name_frame_" + (int)info.heroConfig.color);
    }
    
    /// <summary>
    /// If the unit's assets are not cached, SetAvatar runs as the download callback; otherwise it
    /// runs at once.
    /// </summary>
    public void LoadAvatar()
    {
        if (_HeroInfo != null)
        {            
            if (!UnitFactory.Instance.IsCache(_HeroInfo.heroConfig.icon))
            {
                UnitFactory.Instance.AssetBundleDownload(_HeroInfo.heroConfig.id, GameUtility.AssetBundleType.Unit, SetAvatar);
            }else
            {
                SetAvatar();
            }
        }
    }
    
    /// <summary>
    /// Destroys the avatar with the icon id recorded when it was built, and drops the reference so
    /// a repeated call does nothing.
    /// </summary>
    public void ClearAvatar()
    {
        if (_heroAvatar != null)
        {
            UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject, _avatarID);               
            _heroAvatar = null;
        }
    }
    
    /// <summary>
    /// Replaces any existing avatar. Nothing is built while the panel is inactive in the hierarchy,
    /// for example when a download finishes after it was hidden, and a null unit from the factory
    /// leaves the container empty.
    /// </summary>
    private void SetAvatar(UnitResource resource = null)
    {
        ClearAvatar();
        
        if (gameObject.activeInHierarchy)
        {
            GameObject go = UnitFactory.Instance.CreateUnitAnim(_HeroInfo.heroConfig.id);
            if(go == null)
            {
                return;
            }
            _avatarID = _HeroInfo.heroConfig.icon;
            _heroAvatar = go.GetComponent<Hero>();
            _heroAvatar.transform.parent = AvatarContainer.transform;
            _heroAvatar.transform.localPosition = Vector3.zero;
            // The avatar is doubled in x and y. Layer 8 and sorting layer 1, order 3 on the bone
            // animation's renderer control how it is drawn among the UI.
            _heroAvatar.transform.localScale = new Vector3(2, 2, 1);
            GameObject target = _heroAvatar.GetComponentInChildren<SmoothMoves.BoneAnimation>().gameObject;
            _heroAvatar.gameObject.layer = 8;
            target.gameObject.layer = 8;
            target.renderer.sortingLayerID = 1;
            target.renderer.sortingOrder = 3;
            
            _heroAvatar.PlayByName("idle");        	
        }
    }
    
    /// <summary>
    /// Position 0 fills the slot with subtype 10, position 3 fills subtype 13, and so on.
    /// </summary>
    private void SetEquips(List<proto.p_hero_equip> equips)
    {
        UIHeroDetails_GoodsItem item;
        proto.p_hero_equip equip;
        
        for (int i = 0, count = equips.Count; i < count; ++i)
        {
            item = _HeroEquipsPool[i+10];
            equip = equips[i];
            item.SetData(equip);        
        }
    }
        
    private void SetTexts(HeroInfo info)
    {
        Text_HeroName.text = info.heroConfig.name;
        
        Text_Exp.text = info.heroData.exp + "/" + info.heroData.exp_max;
        Text_Level.text = info.heroData.level.ToString();
        Text_Score.text = info.heroData.battle_force.ToString();
		
        // Example: star 2 with materials [10, 20, 50] needs 50 stones, and owning 30 shows "30/50"
        // with progress 0.6. From star 3 on the index is out of range and MAX is shown. A need of
        // 0 sets full progress instead of dividing by zero.
        if(info.heroData.star < info.heroConfig.materials.Length)
        {
            int need = info.heroConfig.materials[info.heroData.star];
            int owned = MyGoodsManager.Instance.GetCountByTypeID(info.heroConfig.star_goods);
            Text_Stones.text = owned + "/" + need;
            StoneProgress.Value = need == 0 ? 1f : (float)owned / (float)need;       
        }else
        {
            Text_Stones.text = "MAX";
            StoneProgress.Value = 1;
        }
    }
    
    public void SetHeroUpgrade(HeroInfo info, proto.p_hero lastData, proto.p_hero currentData)
    {        
        UIEffect effect = UIFactory.Instance.CreateUIEffect(UIEffectType.hero_upgrade);
        // Plays the hero_upgrade effect 100 units up inside the avatar container.
        effect.Play(AvatarContainer.transform, new Vector3(0, 100, 0));
    }

    protected override void _RefreshSubUI()
    {
        base._RefreshSubUI();
        if (_HeroInfo != null)
        {
            // Re-runs SetHero with the stored info so the shown fields follow any change in its
            // data.
            SetHero(_HeroInfo);
        }
    }
    
    public void ClearSelect()
    {
        if (OnSelected != null)
        {
            // Raising OnSelected with null tells listeners that no equip slot is selected.
            OnSelected(null);
        }
    }

    public HeroInfo Info
    {
        get { return _HeroInfo; }
    }
}
