/*
 * Maps each arena reply type to a new model that parses it, and sends the arena requests through
 * MyNetManager, always with true as the last argument. The requests that carry heroes copy the
 * caller's array into the message's hero_ids in array order.
 */
namespace control
{
    public class ArenaController : control.Controller
    {
        public ArenaController()
            : base(true)
        {
        }

        /// <summary>
        /// A new model is made for each reply, so no parsed state is kept between replies here.
        /// </summary>
        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            // Nine types are handled; any other type falls through to the null return below.
            switch (eType)
            {
                case mypacket.PacketType.Arena_Info:
                    return new model.ArenaInfoModel();
                case mypacket.PacketType.Arena_Challenge:
                    return new model.ArenaChallengeModel();
                case mypacket.PacketType.Arena_Challenge_Result:
                    return new model.ArenaChallengeResultModel();
                case mypacket.PacketType.Arena_Challenge_Time_Reset:
                    return new model.ArenaTimeResetModel();
                case mypacket.PacketType.Arena_Challenge_Times_Reset:
                    return new model.ArenaTimesResetModel();
                case mypacket.PacketType.Arena_Battle_Record_List:
                    return new model.ArenaRecordListModel();
                case mypacket.PacketType.Arena_Change_Target:
                    return new model.ArenaChangeTargetModel();
                case mypacket.PacketType.Arena_Change_Defender:
                    return new model.ArenaChangeDefenderModel();
                case mypacket.PacketType.Arena_Rank_List:
                    return new model.ArenaRankListModel();
            }
            return null;
        }

        public void GetArenaInfo()
        {
            // Sent with no body; the packet type alone is the request.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Info, true);
        }

        public void ChangeTarget()
        {
            // Carries no body, so the packet type alone asks for the change.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Change_Target, true);
        }

        public void ChangeDefender(int[] heroes)
        {
            proto.m_arena_change_defender_tos tos = new proto.m_arena_change_defender_tos();
            // Heroes are added in array order, and an empty array sends an empty list.
            tos.hero_ids.AddRange(heroes);
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Change_Defender, tos, true);
        }

        public void ChallengeTimeReset()
        {
            // This and ChallengeTimesReset both carry no body and are told apart only by their
            // packet types.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Challenge_Time_Reset, true);
        }

        public void ChallengeTimesReset()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Challenge_Times_Reset, true);
        }

        public void Challenge(int targetId, int[] heroes)
        {
            // Built on a fresh message each time, so heroes from an earlier challenge never carry
            // over.
            proto.m_arena_challenge_tos tos = new proto.m_arena_challenge_tos();
            tos.target_id = targetId;
            tos.hero_ids.AddRange(heroes);
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Challenge, tos, true);
        }

        public void ChallengeResult(int result)
        {
            proto.m_arena_challenge_result_tos tos = new proto.m_arena_challenge_result_tos();
            // The result is sent as the int the caller gives, with no check here.
            tos.battle_result = result;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Challenge_Result, tos, true);
        }

        public void GetRankList()
        {
            // Sent with no body, like GetBattleRecordList below.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Rank_List, true);
        }

        public void GetBattleRecordList()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Arena_Battle_Record_List, true);
        }
    }
}
