// 技能提示的数据（DogSkillTips只声明，未用）
public class SkillTipData
{
}
