/*
 * A grid cell that shows a skill icon with a tip attached. The tip is created lazily, parented to
 * the cell at a fixed offset, and registered on the item in Awake. Its text is refilled from
 * GetSkillDesc each time data is set. GetSkillDesc turns a skill's config description into
 * multi-line rich text for that tip.
 */
using System;
using System.Text.RegularExpressions;
using Misc.Core.Utils;
using UnityEngine;

public class UIDogSkillItem : UIGridItem
{
    public tk2dSprite Icon;
    public tk2dUIItem UIItem;
    private SkillLvConfigInfo _info;
    private DogSkillTips _tip;
    private UIEffect _effect;

    private void Awake()
    {
        GetTips().Register(UIItem);
    }

    private DogSkillTips GetTips()
    {
        if (_tip == null)
        {
            _tip = UIFactory.Instance.CreateTipInstance<DogSkillTips>(TipsType.tip_DogSkill);
            _tip.transform.parent = transform;
            _tip.transform.localPosition = new Vector3(150f, 110);
        }

        return _tip;
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        _info = data as SkillLvConfigInfo;

        if (_info == null)
        {
            return;
        }


        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(), "s" + _info.config.icon);
        GetTips().SetDesc(GetSkillDesc(_info, "ffdc7fff"));

    }
    /// <summary>
    /// Unescapes the config description and fills {0}, {1} and so on with green values taken from
    /// the comma-separated tips string with its brackets removed. For example, the tips "[10,20]"
    /// give {0}=10 and {1}=20. Every % is also colored green. The first line becomes the main
    /// description. Each following line is trimmed and colored with special_color. The skill name
    /// is placed on top in size 24 blue.
    /// </summary>
    public static string GetSkillDesc(SkillLvConfigInfo skill, string special_color = "683d00ff")
    {
        // 还原字符串中的转义字符
        String final_desc = System.Text.RegularExpressions.Regex.Unescape(skill.config.desc);
        //替换特殊参数
        String str_tips = skill.tips.Replace("[", string.Empty).Replace("]", string.Empty);
        String[] str_array_param = str_tips.Split(',');
        int max_param = str_array_param.Length;
        for (int i = 0; i < max_param; i++)
        {
            final_desc = final_desc.Replace("{" + i + "}", "<color=#6efd71ff>" + str_array_param[i] + "</color>");
        }
        //绿色百分比
        final_desc = final_desc.Replace("%", "<color=#6efd71ff>%</color>");
        //拆分            
        String[] temp = final_desc.Split('\n');
        String descriptions = string.Empty;
        if (temp.Length > 0)
        {
            //动态生成的描述
            if (temp[temp.Length - 1].Contains("{L}"))
            {
                // {L} is replaced only on the last line, by the larger of lv and player_lv; for
                // example, lv 3 and player_lv 5 give 5. That line is then wrapped at 34.
                temp[temp.Length - 1] = StringUtil.WarpWord(temp[temp.Length - 1].Replace("{L}", Mathf.Max(skill.lv, skill.player_lv).ToString()), 34);                
            }
            //描述
            descriptions = temp[0];
            //描述超出
            descriptions = descriptions.Contains("<color") ? descriptions.Trim() : StringUtil.WarpWord(descriptions.Trim(), 34);
            //剩余ABC
            for (int i = 1, maxTemp = temp.Length; i < maxTemp; i++)
            {
                descriptions += "\n<color=#" + special_color + ">" + temp[i].Trim() + "</color>";
            }
        }
        descriptions = descriptions.Trim();
        //技能名
        descriptions = "<size=24><color=#04b2ebff>" + skill.config.name + "</color></size>\n\n" + descriptions;
        return descriptions;
    }

    public SkillLvConfigInfo SkillItem
    {
        get
        {
            return _info;
        }
    }
}
