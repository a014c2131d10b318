/*
 * Sends skill upgrade and skill point purchase requests, maps their two reply types to models, and
 * returns null for any other type.
 */
using System;
using UnityEngine;
using mypacket;
using control;

namespace control
{
    public class SkillController : control.Controller
    {
        public SkillController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            model.Model model = null;
            switch (eType)
            {
                case mypacket.PacketType.HeroUpgradeSkill:
                    {
                        model = new model.HeroSkillUpgradeModel();
                        break;
                    }
                case mypacket.PacketType.HeroBuySkillPoint:
                    {
                        model = new model.HeroBuySkillPointModel();
                        break;
                    }
            }
            return model;
        }

        public void UpgradeHeroSkill(Int32 heroId, Int32 skillId)
        {
            proto.m_hero_upgrade_skill_tos tos = new proto.m_hero_upgrade_skill_tos();
            tos.hero_id = heroId;
            // Both ids go in one m_hero_upgrade_skill_tos, and HeroSkillUpgradeModel handles the
            // reply.
            tos.skill_id = skillId;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.HeroUpgradeSkill, tos, true);
        }

        public void BuyHeroSkillPoint()
        {
            // Sends no count or payload, and HeroBuySkillPointModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.HeroBuySkillPoint, true);
        }
    }
}
