/*
 * Applies the two hero skill replies once Succeed returns true: an upgrade stores the returned
 * hero in MyHeroManager and the remaining total in PlayerInfo.skill_point, while a purchase sets
 * only that total.
 */
using System.Collections.Generic;

namespace model
{
    // 升级英雄技能：英雄的新数据（战力）和剩余技能点
    public class HeroSkillUpgradeModel : PlayerReplyModel<proto.m_hero_upgrade_skill_toc>
    {
        public HeroSkillUpgradeModel() : base(mypacket.PacketType.HeroUpgradeSkill) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
            {
                // The one hero is wrapped in a one-item list so the list setter can take it.
                mySingleton<MyHeroManager>.Instance.SetHeroList(new List<proto.p_hero> { message.hero });
                mySingleton<PlayerInfo>.Instance.skill_point = message.skill_point;
            }
            return false;
        }
    }

    // 购买技能点
    public class HeroBuySkillPointModel : PlayerReplyModel<proto.m_hero_buy_skill_point_toc>
    {
        public HeroBuySkillPointModel() : base(mypacket.PacketType.HeroBuySkillPoint) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
            {
                mySingleton<PlayerInfo>.Instance.skill_point = message.skill_point;
            }
            return false;
        }
    }
}
