/*
 * Sends two guild war defence settings to MyNetManager, both with true as the last argument.
 * PaketMessageHandler returns null for every type, so this controller supplies no reply model.
 */
namespace control
{
    public class GuildWarController : control.Controller
    {
        public GuildWarController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            return null;
        }

        public void SetDefenderLimit(int defend_id, int limit)
        {
            proto.m_guild_war_defender_limit_tos tos = new proto.m_guild_war_defender_limit_tos();
            tos.defend_id = defend_id;
            tos.limit = limit;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Guild_War_Defender_Limit, tos, true);
        }

        /// <summary>
        /// Level limits are keyed by defend_type, whereas the count limit above is keyed by
        /// defend_id.
        /// </summary>
        public void SetDefendLevelLimit(int defend_type, int level)
        {
            proto.m_guild_war_defender_level_limit_tos tos = new proto.m_guild_war_defender_level_limit_tos();
            tos.defend_type = defend_type;
            tos.level_limit = level;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Guild_War_Defender_Level_Limit, tos, true);
        }
    }
}
