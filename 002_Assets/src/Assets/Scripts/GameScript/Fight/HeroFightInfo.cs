using System;
using proto;

/// <summary>
/// 角色战斗属性
/// </summary>
public class HeroFightInfo
{
	public Int32 id;          //角色编号
	public Int32 icon;        //头像编号
	public p_hero heroData;   //玩家数据信息
	public Int32 row;         //角色的站位
	public Int32 attType;    //攻击类型 0无，1：物理攻击，2：魔法攻击

	public Int32[] skills;
	public Int32 skill_first;       //战斗时第一次优先施放的技能
	public Int32 hpMax;        //最大血量
	public Int32 mpMax;        //最大蓝量
	public Int32 initMp;          //初始蓝量
	public Int32 boss_type;     //0:非boss,1:level_boss,2,path_boss
	public String[] sounds;   //0：战斗语音
	public Int32 tempPhyDef;//计算过buff后的物理防御（综合基础值和当前值。）
	public Int32 tempMagDef;//计算过buff后的魔法防御。 
	/// <summary>
	/// 设置临时物防
	/// </summary>
	public void SetTempDef(){
		// Copies the base defences from heroData into the temp fields that buffs then adjust.
		// heroData must be set before this is called.
		tempPhyDef = heroData.phy_def;
		tempMagDef = heroData.mag_def;
	}
}
