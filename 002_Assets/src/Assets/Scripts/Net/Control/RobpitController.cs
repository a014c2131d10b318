/*
 * Sends Robpit requests and maps the eight Robpit reply types to models, returning null for any
 * other type. Most requests carry tree and pit ids or lists of hero ids. The challenge result also
 * carries a check sum from MyRobpitManager and an attribute check that compares each player hero's
 * stored stats with its in-battle stats.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using control;
using mypacket;

namespace control
{
    public class RobpitController : control.Controller
    {
        public RobpitController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {

            model.Model model = null;
            switch (eType)
            {
                case mypacket.PacketType.Robpit_Pit_List:
                    {
                        model = new model.RobpitPitListModel();
                        break;
                    }
                case mypacket.PacketType.Robpit_My_Pit:
                    {
                        model = new model.RobpitMyPitModel();
                        break;
                    }
                case mypacket.PacketType.Robpit_Challenge:
                    {
                        model = new model.RobpitChallengeModel();
                        break;
                    }
                case mypacket.PacketType.Robpit_Challenge_Result:
					{
						model = new model.RobpitChallengeResultModel();
						break;
					}
                case mypacket.PacketType.Robpit_Change_Defenders:
					{
						model = new model.RobpitChangeDefendersModel();
						break;
					}
                case mypacket.PacketType.Robpit_Info:
					{
						model = new model.RobpitInfoModel();
						break;
					}
                case mypacket.PacketType.Robpit_Occupy:
					{
						model = new model.RobpitOccupyModel();
						break;
					}
                case mypacket.PacketType.Robpit_Giveup:
					{
						model = new model.RobpitGiveupModel();
						break;
					}
            }
            return model;
        }

        public void GetPitList(Int32 id)
        {
            proto.m_robpit_pit_list_tos tos = new proto.m_robpit_pit_list_tos();
            // Only the tree id is sent, and RobpitPitListModel handles the reply.
            tos.tree_id = id;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Robpit_Pit_List, tos, true);
        }

		public void RobpitInfo(Int32 tree_id,Int32 id)
		{
			proto.m_robpit_info_tos tos = new proto.m_robpit_info_tos();
			tos.tree_id = tree_id;
			tos.pit_id = id;
			// RobpitInfoModel handles the reply for this tree and pit pair.
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Robpit_Info, tos, true);
		}

		public void RobpitMyPit()
		{
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Robpit_My_Pit, true);
		}
		
		public void RobpitChallenge(Int32 treeID , Int32 pitID , Int32[]hero)
		{
			proto .m_robpit_challenge_tos tos = new proto.m_robpit_challenge_tos();
			tos.pit_id = pitID;
			tos.tree_id = treeID;
			// Hero ids are copied in array order, and a null array throws before anything is sent.
			foreach (Int32 heroId in hero)
			{
				tos.hero_ids.Add(heroId);
			}
			mySingleton<MyNetManager>.Instance.Send((ushort)PacketType.Robpit_Challenge, tos, true);
		}
		public void RobpitChallengeResult( int result, List<Hero> heros)
		{
			proto.m_robpit_challenge_result_tos tos = new proto.m_robpit_challenge_result_tos ();
			tos.battle_result = result;
			// The check sum is read from MyRobpitManager.getSum at the time of sending.
			tos.check_sum = mySingleton<MyRobpitManager>.Instance.getSum();
            tos.attr_check = new proto.p_attr_check();
            for (int i = 0; i < heros.Count; i++)
            {
                // Only group 1 heroes go into the check, and each such hero adds one entry to all
                // five lists, so a shared index links them. For example, groups 1, 2, 1 give two
                // entries per list, for heroes 0 and 2.
                if (heros[i].group == 1)
                {
                    // A HeroInfo with heroData must exist for every group 1 id, or a
                    // NullReferenceException stops the send.
                    HeroInfo idata = mySingleton<MyHeroManager>.Instance.getHeroInfo(heros[i].id);
                    tos.attr_check.hero_id_list.Add(heros[i].id);
                    // Before values come from the stored hero data and after values from the
                    // battle copy in heroFightInfo, with Hp cast to int.
                    tos.attr_check.att_before_list.Add(idata.heroData.phy_att);
                    tos.attr_check.att_after_list.Add(heros[i].heroFightInfo.heroData.phy_att);
                    tos.attr_check.hp_before_list.Add(idata.heroData.hp);
                    tos.attr_check.hp_after_list.Add((int)heros[i].Hp);
                }
            }
			mySingleton<MyNetManager>.Instance.Send((ushort)PacketType.Robpit_Challenge_Result, tos, true);
		}
		public void RobpitChangeDefenders(int[] hero_ids)
		{
			proto.m_robpit_change_defenders_tos tos = new proto.m_robpit_change_defenders_tos();
			int length = hero_ids.Length;
			for (int i = 0; i < length; i++) 
			{
				// Ids are copied in array order, and RobpitChangeDefendersModel handles the reply.
				tos.hero_ids.Add (hero_ids[i]);
			}
			mySingleton<MyNetManager>.Instance.Send((ushort)PacketType.Robpit_Change_Defenders, tos, true);
		}

        public void RobpitOccupy(int id, int treeid , int[] heroIds)
        {
            proto.m_robpit_occupy_tos tos = new proto.m_robpit_occupy_tos();
            tos.pit_id = id;
            // Pit id, tree id and hero ids are sent in order, and RobpitOccupyModel handles the
            // reply.
            tos.tree_id = treeid;
            int length = heroIds.Length;
            for (int i = 0; i < length; i++) 
			{
				tos.hero_ids.Add (heroIds[i]);
			}
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Robpit_Occupy, tos, true);
        }

		//发送
		public void RobpitGiveup()
		{
			// Sends no payload, and RobpitGiveupModel handles the reply.
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Robpit_Giveup, true);
		}
    }
}
