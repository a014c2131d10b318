/*
 * Shows a guild guard's stats, three skills and animated model for a given level. SetGuard takes
 * the guard entry for that level and then its monster config. It writes each stat line from a
 * shared format and a label, fills the skill slots and loads the model. The model is built at once
 * if the unit is cached, otherwise after an asset bundle download.
 */
using UnityEngine;
using proto;
using System;

public class UIGuardProp : MonoBehaviour
{
    public TextMesh Level;
    public TextMesh hp;
    public TextMesh phy_att;
    public TextMesh mag_att;
    public TextMesh phy_def;
    public TextMesh mag_def;
    public TextMesh phy_break;
    public TextMesh mag_break;
    public TextMesh crit;
    public TextMesh crit_avoid;
    public TextMesh dodge;
    public TextMesh hit;
	public tk2dUIItem HeroContainer;
	private Hero _heroAvatar;
	private HeroConfig _heroConfig;
	private int _avatarID;

    public UIDogSkillItem[] DogSkill;

    private GuildGuardConfig _guardconfig;

    private MonsterConfig _monsterconfig;
	void Awake()
	{
		HeroContainer.OnClick += OnHeroClick;
	}

	private void OnHeroClick()
	{
		if(_heroAvatar != null)
		{
			// Integer Random.Range excludes 9, so indices 1 to 8 are played.
			_heroAvatar.PlayByIndex(UnityEngine.Random.Range(1,9));
		}
	}
    public void SetGuard(int level)
    {
        _guardconfig = MyGuildManage.Instance.GuardList[level];
        _monsterconfig = MyHeroManager.Instance.MonsterConfigMap[_guardconfig.mon_id];
        // Every stat line uses the "herodetail_attr_basic" format with a label taken from the
        // comma-separated "guild_guard_prop" text. That text needs at least 11 labels, in the
        // order hp through hit used below.
        string str = MyLanguageManager.Instance.GetSysText("herodetail_attr_basic");
        string[] res = MyLanguageManager.Instance.GetSysText("guild_guard_prop").Split(',');
        hp.text = string.Format(str, res[0], _monsterconfig.hp);
        phy_att.text = string.Format(str, res[1], _monsterconfig.phy_att);
        mag_att.text = string.Format(str, res[2], _monsterconfig.mag_att);
        phy_def.text = string.Format(str, res[3], _monsterconfig.phy_def);
        mag_def.text = string.Format(str, res[4], _monsterconfig.mag_def);
        phy_break.text = string.Format(str, res[5], _monsterconfig.phy_break);
        mag_break.text = string.Format(str, res[6], _monsterconfig.mag_break);
        crit.text = string.Format(str, res[7], _monsterconfig.crit);
        crit_avoid.text = string.Format(str, res[8], _monsterconfig.crit_avoid);
        dodge.text = string.Format(str, res[9], _monsterconfig.dodge);
        hit.text = string.Format(str, res[10], _monsterconfig.hit);
        MySkillManager.Instance.GetSkillConfig(_monsterconfig.skills[0]);//默认普通攻击
        // Skills at indices 1 to 3 fill the three DogSkill slots, so the monster needs at least
        // four skills and DogSkill needs three entries.
        DogSkill[0].SetData(MySkillManager.Instance.GetSkillConfig(_monsterconfig.skills[1]));
        DogSkill[1].SetData(MySkillManager.Instance.GetSkillConfig(_monsterconfig.skills[2]));
        DogSkill[2].SetData(MySkillManager.Instance.GetSkillConfig(_monsterconfig.skills[3]));

        Level.text = "Lv."+level;
        LoadAvatar();
    }

		//加载模型
	public void LoadAvatar()
	{
        // The model is taken from the hero config of the guild's GuardId; with no config nothing
        // is loaded.
        _heroConfig = MyHeroManager.Instance.GetHeroConfig(MyGuildManage.Instance.GuardId);
		if(_heroConfig != null)
		{
			if(UnitFactory.Instance.IsCache(_heroConfig.icon))
			{
				SetAvatar(null);
			}
			else
			{
				UnitFactory.Instance.AssetBundleDownload(_heroConfig.id,GameUtility.AssetBundleType.Unit,SetAvatar);
			}
		}
	}

	/*--清除模型--*/
	public void ClearAvatar()
	{
		if(_heroAvatar != null)
		{
			// The icon recorded when the model was created is passed back here.
			UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject,_avatarID);
			_heroAvatar = null;
		}
	}
	/*--设置Avatar属性--*/
	private void SetAvatar(UnitResource resource = null)
	{
		// Any earlier model is removed first, and nothing is created while this object is
		// inactive.
		ClearAvatar();
		if(gameObject.activeInHierarchy && _heroConfig != null)
		{
			var obj = UnitFactory.Instance.CreateUnitAnim(_heroConfig.id);
			_avatarID = _heroConfig.icon;
			_heroAvatar = obj.GetComponent<Hero>();
			_heroAvatar.transform.parent = HeroContainer.transform;
			_heroAvatar.transform.localPosition = Vector3.zero;
			_heroAvatar.transform.localScale = new Vector3(2,2,1);
			var child = _heroAvatar.GetComponentInChildren<SmoothMoves.BoneAnimation>().gameObject;
			_heroAvatar.gameObject.layer = 8;
			child.gameObject.layer = 8;
			child.renderer.sortingLayerID = 1;        //首先将精灵放入 UI 层，而不是游戏层. 这样就可以先绘制 UI.
			child.renderer.sortingOrder = 33;         //保证相对于所有其他的层在 UI 层里他也会在最上层.
			_heroAvatar.PlayByName("idle");
		}

	}
}
