namespace control
{
    public class ActivityController : control.Controller
    {
        public ActivityController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Day_Login_State:
                    return new model.DayLoginStateModel();
                case mypacket.PacketType.Day_Login_Get_Gift:
                    return new model.DayLoginGetGiftModel();
                case mypacket.PacketType.Growth_Fund_State:
                    return new model.GrowthFundStateModel();
                case mypacket.PacketType.Growth_Fund_Get_Award:
                    return new model.GrowthFundGetAwardModel();
                case mypacket.PacketType.Growth_Fund_Buy:
                    return new model.GrowthFundBuyModel();
                case mypacket.PacketType.Rank_Activity_State:
                    return new model.RankActivityStateModel();
                case mypacket.PacketType.Rank_Activity_Get_Rank_Award:
                    return new model.RankActivityGetAwardModel();
                case mypacket.PacketType.Login_Award_State:
                    return new model.LoginAwardStateModel();
                case mypacket.PacketType.Login_Award_Get:
                    return new model.LoginAwardGetModel();
            }
            return null;
        }

        // 七日登录
        public void GetDayLoginState()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Day_Login_State, true);
        }

        public void GetDayLoginGift(int day)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Day_Login_Get_Gift, new proto.m_day_login_get_gift_tos { day = day }, true);
        }

        // 成长基金
        public void GetGrowthFundState()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_State, false);
        }

        public void GetGrowthFundAward(int award_id)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_Get_Award, new proto.m_growth_fund_get_award_tos { award_id = award_id }, true);
        }

        public void GetGrowthBuy()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Growth_Fund_Buy, true);
        }

        // 排行活动
        public void GetRankState(int activity_id)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Rank_Activity_State, new proto.m_rank_activity_state_tos { activity_id = activity_id }, false);
        }

        public void GetRankAward(int award_id)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Rank_Activity_Get_Rank_Award, new proto.m_rank_activity_get_rank_award_tos { award_id = award_id }, true);
        }

        // 登录奖励
        public void GetLoginAwardState()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Login_Award_State, false);
        }

        public void GetLoginAward(int day)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Login_Award_Get, new proto.m_login_award_get_tos { day = day }, true);
        }
    }
}
