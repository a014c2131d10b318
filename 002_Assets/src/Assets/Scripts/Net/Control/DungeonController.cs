/*
 * Turns dungeon requests into packets for MyNetManager, and picks the reply model for each dungeon
 * packet type. Each request method builds its proto message, or sends none, casts the PacketType
 * to ushort and sends it. The two state requests pass false as the last argument, and the enter,
 * finish and chest requests pass true.
 */
namespace control
{
    /// <summary>The dungeon messages: entering a battle and ending it, the dungeons passed, the chests opened and opening one.</summary>
    public class DungeonController : control.Controller
    {
        public DungeonController()
            : base(true)
        {
        }

        /// <summary>
        /// Returns a new model for each of the five dungeon packet types and null for any other
        /// type.
        /// </summary>
        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Dungeon_Enter:
                    return new model.DungeonEnterModel();
                case mypacket.PacketType.Dungeon_Finish:
                    return new model.DungeonFinishModel();
                case mypacket.PacketType.Dungeon_State:
                    return new model.DungeonStateModel();
                case mypacket.PacketType.Dungeon_Treasure_State:
                    return new model.DungeonTreasureStateModel();
                case mypacket.PacketType.Dungeon_Treasure_Open:
                    return new model.DungeonTreasureOpenModel();
            }
            return null;
        }

        /// <summary>
        /// The battle type is written twice, as the message's battle_type and as the formation's
        /// type, and both get the same int. The hero ids are added to the formation in array order.
        /// </summary>
        public void EnterDungeonRequest(int dungeonId, BattleType type, int[] heroIds)
        {
            proto.m_dungeon_enter_tos tos = new proto.m_dungeon_enter_tos();
            tos.battle_type = (int)type;
            tos.dungeon_id = dungeonId;
            tos.formation = new proto.p_dungeon_formation();
            tos.formation.type = (int)type;
            tos.formation.heroid.AddRange(heroIds);
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Dungeon_Enter, tos, true);
        }

        public void FinishDungeonRequest(int result)
        {
            proto.m_dungeon_finish_tos tos = new proto.m_dungeon_finish_tos();
            tos.battle_result = result;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Dungeon_Finish, tos, true);
        }

        /// <summary>
        /// The state requests carry no proto body, only the packet id.
        /// </summary>
        public void GetDungeonState()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Dungeon_State, false);
        }

        public void GetTreasureState()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Dungeon_Treasure_State, false);
        }

        /// <summary>
        /// chestId goes out as treasure_id.
        /// </summary>
        public void ChestOpen(int chestId)
        {
            proto.m_dungeon_treasure_open_tos tos = new proto.m_dungeon_treasure_open_tos();
            tos.treasure_id = chestId;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Dungeon_Treasure_Open, tos, true);
        }
    }
}
