/*
 * Sends tower-climbing requests, maps the six tower reply types to models, and returns null for
 * any other type. A battle result carries the stage from MyBattleManager and each unit's hp and
 * energy, split between hero_list and mon_list, plus an attack and hp check for player heroes.
 * Entering a battle sends the dungeon id, the battle type and the hero formation.
 */
using System.Collections.Generic;

namespace control
{
	public class TowerController : control.Controller
	{
		public TowerController()
			: base(true)
		{
		}
		
		public override model.Model PaketMessageHandler(mypacket.PacketType eType)
		{
			model.Model model = null;
			switch (eType)
			{
			case mypacket.PacketType.Tower_TeamInfo:
			{
				model = new model.TowerTeamInfoModel();
				break;
			}
			case mypacket.PacketType.Tower_Info:
			{
				model = new model.TowerInfoModel();
				break;
			}
			case mypacket.PacketType.Tower_Battle_Info:
			{
				//每层结算返回消息
				model = new model.TowerBattleInfoModel();
				break;
			}
			case mypacket.PacketType.Tower_Open_Chest:
			{
				//打开宝箱返回消息
				model = new model.TowerChestModel();
				break;
			}
			case mypacket.PacketType.Tower_Reset:
			{
					model = new model.TowerResetModel();
					break;
			}
			case mypacket.PacketType.Tower_Enter:
			{
				model = new model.TowerEnterModel();
				break;
			}
			}
			return model;
		}
		
		//获得当前排名高一位的玩家信息
		public void GetTowerTeamInfo(int stageid)
		{
			proto.m_tower_team_tos tos = new proto.m_tower_team_tos();
			tos.stage = stageid;
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_TeamInfo 	, tos  , true);
		}

		//拉取爬塔信息
		public void GetTowerInfo()
		{
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_Info 	 , true);
		}

		//发送战斗结果
		public void SendBattleResult(List<Hero> heros, int result)
		{
			proto.m_tower_battle_info_tos tos =  new proto.m_tower_battle_info_tos();
			tos.battle_result = result;
			// The stage is read from MyBattleManager.TowerStage at the time of sending, not passed
			// in.
			tos.stage = mySingleton<MyBattleManager>.Instance.TowerStage;
            tos.attr_check = new proto.p_attr_check();
			foreach (Hero  hero  in heros )
			{
				proto.p_hero_attr attr = new proto.p_hero_attr();
				attr.hero_id = hero.id;
				attr.hp = hero.Hp;
				attr.energy = hero.Mp;
				
				// Group 1 heroes go to hero_list and to the attribute check, and every other unit
				// goes to mon_list. For example, one hero and two other units give one hero_list
				// entry and two mon_list entries.
				if (hero.group == 1)
				{
                    tos.hero_list.Add(attr);
                    // A HeroInfo with heroData must exist for each group 1 id, or the send throws
                    // a NullReferenceException.
                    HeroInfo idata = mySingleton<MyHeroManager>.Instance.getHeroInfo(hero.id);
                    tos.attr_check.hero_id_list.Add(hero.id);
                    // Before values come from the stored hero data and after values from the
                    // battle copy, and the hp in the check is cast to int.
                    tos.attr_check.att_before_list.Add(idata.heroData.phy_att);
                    tos.attr_check.att_after_list.Add(hero.heroFightInfo.heroData.phy_att);
                    tos.attr_check.hp_before_list.Add(idata.heroData.hp);
                    tos.attr_check.hp_after_list.Add((int)hero.Hp);
				}
				else
				{
					tos.mon_list.Add(attr);
				}
				
			}
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_Battle_Info, tos, true);
		}

		public void OpenChest()
		{
			// TowerChestModel handles the reply.
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_Open_Chest, true);
		}

		public void TowerReset()
		{
			// TowerResetModel handles the reply.
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_Reset , true);
		}

        public void EnterTowerBattle(int dungeonId, int[] heroes, BattleType battleType)
		{
			proto.m_tower_enter_tos tos = new proto.m_tower_enter_tos();
			// The battle type is written twice, into the message and into the formation, and hero
			// ids are copied in array order.
			tos.battle_type = (int)battleType;
			tos.dungeon_id = dungeonId;
			tos.formation = new proto.p_dungeon_formation();
			for (int i = 0, max = heroes.Length; i < max; i++)
			{
				tos.formation.heroid.Add(heroes[i]);
			}
			tos.formation.type = (int)battleType;
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Tower_Enter, tos, true);
		}
	}
}
