/*
 * Sends rank-list requests and turns Rank_Info replies into RankInfoModels; any other packet type
 * yields null.
 */
namespace control
{
    public class RankInfoController : control.Controller
    {
        public RankInfoController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            model.Model model = null;
            switch (eType)
            {
                case mypacket.PacketType.Rank_Info:
                    {
                        model = new model.RankInfoModels();
                        break;
                    }
            }
            return model;
        }

        public void getRankList(proto.RankType rank_id)
        {
            proto.m_rank_info_tos rank_tos = new proto.m_rank_info_tos();
            // The rank type enum is sent as its int value in rank_id, and the reply comes back as
            // Rank_Info.
            rank_tos.rank_id = (int)rank_id;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Rank_Info, rank_tos, true);
        }
    }
}
