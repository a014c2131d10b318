/*
 * Shows the handbook page for one hero, which arrives as a HeroInfo through SetData, with a detail
 * tab and a sources tab that slide the same way as the equipment page. SetData loads the animated
 * avatar and then runs Refresh. Refresh writes the attribute list, intro, rarity tag, stars and
 * skill grid, and asks GainContent for the sources of the hero's star_goods. The avatar may arrive
 * later from an asset bundle download. SetAvatar and ClearAvatar keep at most one avatar instance,
 * and Dispose removes it.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using LitJson;
using SmoothMoves;
using UnityEngine;

public class UIHandbook_Hero : UIPanelBase, IBackwards, UIHandBook.IHandbookDetails
{
    public tk2dUIToggleButtonGroup TabButton;
    public UIHandbook_Gain GainContent;
    public Transform Container;
    public Transform AvatarContainer;
    public TextMesh HeroName;
    public TextMesh Property;
    public TextMesh Intros;
    public TextMesh TextGainStones;
    public GridLayout Content_Skills;
    public tk2dSprite Ravity;
    public tk2dUIItem ButtonGainStones;
    public UIStars Stars;
    public tk2dUIItem Avatar;

    private HeroInfo _heroInfo;
    private Hero _heroAvatar;
    private int _avatarID;
    /// <summary>
    /// Attribute keys to hide; the first Refresh loads them once from JSON in a system text.
    /// </summary>
    private int[] _invisibleProps;

    protected override void _Awake()
    {
        base._Awake();
        TextGainStones.text = mySingleton<MyLanguageManager>.Instance.GetSysText("handbook_label_gainstones");

        Avatar.OnClick += OnAvatarClick;
        ButtonGainStones.OnClick += () => { TabButton.SelectedIndex = 1; };
        TabButton.OnChange += OnTabChange;
    }

    private void OnTabChange(tk2dUIToggleButtonGroup obj)
    {
        HOTween.Kill(Container);
        // The same 720-wide slide as the equipment page: index 1 moves Container to x -720.
        HOTween.To(Container, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-720 * obj.SelectedIndex, 0, Container.localPosition.z)));
        if (obj.SelectedIndex == 1)
        {
            //模拟滚动条重置
            GainContent.Content_Dungeons.ScrollableArea.Value = 0f;
            GainContent.Content_Ways.ScrollableArea.Value = 0f;
        }
    }

    private void OnAvatarClick()
    {
        if (_heroAvatar != null)
        {
            // Unity's integer Random.Range excludes its upper bound, so this plays a random index
            // from 1 to 8.
            _heroAvatar.PlayByIndex(Random.Range(1, 9));
        }
    }

    public void SetData(IGridDataHolder data)
    {
        // _heroInfo must be set before LoadAvatar, because LoadAvatar reads its config.
        _heroInfo = data as HeroInfo;
        LoadAvatar();
        Refresh();
    }

    public override void Dispose()
    {
        base.Dispose();
        // Also removes the avatar, so the panel leaves none behind.
        ClearAvatar();
    }

    public IGridDataHolder Data
    {
        get { return _heroInfo; }
    }

    public void Refresh()
    {
        if (_heroInfo == null)
        {
            return;
        }

        if (_invisibleProps == null)
        {
            var str = mySingleton<MyLanguageManager>.Instance.GetSysText("heroes_invisibleprops");
            if (!string.IsNullOrEmpty(str))
            {
                _invisibleProps = JsonMapper.ToObject<int[]>(str);
            }
            else
            {
                _invisibleProps = new int[0];
            }
        }

        SetHeroProperty();

        Intros.text = StringUtil.WarpWord(_heroInfo.heroConfig.desc, 40) + "\n" + StringUtil.WarpWord(_heroInfo.heroConfig.desc2, 40);
        HeroName.text = _heroInfo.heroConfig.name;
        Ravity.SetSprite("goods_tag_" + _heroInfo.heroConfig.ravity);
        GainContent.SetQuery(_heroInfo.heroConfig.star_goods, _heroInfo.heroConfig.name);

        // Both branches cap the stars at the number of star materials. Without heroData the
        // configured star is shown; otherwise the hero's own star is shown.
        if (_heroInfo.heroData == null)
        {
            Stars.MaxValue = _heroInfo.heroConfig.materials.Length;
            Stars.SetValueWithoutAnimation(_heroInfo.heroConfig.star);
        }
        else
        {
            Stars.MaxValue = _heroInfo.heroConfig.materials.Length;
            Stars.SetValueWithoutAnimation(_heroInfo.heroData.star);
        }

        var list = new List<IGridDataHolder>();
        var index = 0;
        while (index < _heroInfo.heroConfig.skills.Length)
        {
            var skill = mySingleton<MySkillManager>.Instance.GetSkillConfig(_heroInfo.heroConfig.skills[index]);
            if (skill != null)
            {
                list.Add(new UISkillItem() { skill_config = skill, heroInfo = _heroInfo });
            }
            else
            {
                Debug.LogError("skill not found:" + _heroInfo.heroConfig.skills[index]);
            }

            index++;
        }

        // Skills missing from MySkillManager were logged and skipped above. The first configured
        // skill is then dropped when it was found, so skills {a, b, c} show b, c. If a is missing,
        // the list starts with b and firstSkill is null, so nothing more is removed.
        var firstSkill = list.Count > 0 ? mySingleton<MySkillManager>.Instance.GetSkillConfig(_heroInfo.heroConfig.skills[0]) : null;
        if (firstSkill != null && (list[0] as UISkillItem).skill_config.config.id == firstSkill.config.id)
        {
            list.RemoveAt(0);
        }

        Content_Skills.SetData(list);
        Content_Skills.Refresh();
    }

    /// <summary>
    /// Splits each final attribute into a base part and an equipment part. For example, a final 150
    /// with 30 from equipment gives a base of 120 and the str1 format with 120 and 30. With
    /// equipment but a base of 0 or less, only the equipment value is shown, with str0. Without
    /// equipment, str0 gets the base clamped at 0. Key 0 and hidden keys are skipped, and the lines
    /// are joined with newlines.
    /// </summary>
    private void SetHeroProperty()
    {
        var str0 = "{0}: {1}";
        var str1 = "{0}: {1} <color=#1e7d21ff>+{2}</color>";

        string str = null;
        foreach (var it in _heroInfo.FinalAttrs.attributes)
        {
            var key = it.Key;
            if (key == 0)
            {
                continue;
            }

            if (System.Array.IndexOf(_invisibleProps, key) >= 0)
            {
                continue;
            }

            var propEquip = 0;
            if (_heroInfo.EquipAttrs.attributes.ContainsKey(key))
            {
                propEquip = _heroInfo.EquipAttrs.attributes[key];
            }

            var propBase = it.Value;
            var propOriginal = propBase - propEquip;

            string prop;
            string pEquip = propOriginal > 0 ? propOriginal.ToString() : "0";
            if (propEquip > 0)
            {
                if (propOriginal > 0)
                {
                    prop = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key, pEquip, propEquip, str1);
                }
                else
                {
                    prop = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key, propEquip, str0);
                }
            }
            else
            {
                prop = mySingleton<MyAttributesManager>.Instance.DescribeAttribute(key, pEquip, propEquip, str0);
            }

            if (string.IsNullOrEmpty(str))
            {
                str = prop;
            }
            else
            {
                str += "\n" + prop;
            }
        }

        Property.text = str;
    }

	#region avatar

    public void LoadAvatar()
    {
        if (_heroInfo != null)
        {
            // A cached unit is built at once. Otherwise the bundle for the hero id is downloaded,
            // and SetAvatar runs as its callback.
            if (UnitFactory.Instance.IsCache(_heroInfo.heroConfig.icon))
            {
                SetAvatar();
            }
            else
            {
                UnitFactory.Instance.AssetBundleDownload(_heroInfo.heroConfig.id, GameUtility.AssetBundleType.Unit, SetAvatar);
            }
        }
    }

    public void ClearAvatar()
    {
        if (_heroAvatar != null)
        {
            // Undoes the 1.2 scale from SetAvatar before the object goes to DestroyUnitAnim.
            _heroAvatar.transform.localScale = Vector3.one;
            UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject, _avatarID);
            _heroAvatar = null;
        }
    }
    
    void SetAvatar(UnitResource resource = null)
    {
        // Clearing first keeps a single avatar even if this runs twice. If the panel is inactive,
        // for example when a download finishes after it was hidden, nothing is created.
        ClearAvatar();
        if (gameObject.activeInHierarchy)
        {
            var go = UnitFactory.Instance.CreateUnitAnim(_heroInfo.heroConfig.id);
            // Stored so that ClearAvatar passes the same id to DestroyUnitAnim.
            _avatarID = _heroInfo.heroConfig.icon;
            _heroAvatar = go.GetComponent<Hero>();
            _heroAvatar.transform.parent = AvatarContainer.transform;
            _heroAvatar.transform.localPosition = Vector3.zero;
            _heroAvatar.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            var anim = _heroAvatar.GetComponentInChildren<BoneAnimation>().gameObject;
            _heroAvatar.gameObject.layer = 8;
            anim.gameObject.layer = 8;
            anim.renderer.sortingLayerID = 1;
            anim.renderer.sortingOrder = 3;

            _heroAvatar.PlayByName("idle");
        }
    }

	#endregion

    /// <summary>
    /// Same as the equipment page: returns true only when it moved back from the sources tab.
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
}
