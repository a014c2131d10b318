/*
 * Turns the server's charge replies into client state: each Update writes the parsed message into
 * the MyChargeManager singleton and then asks an open charge screen to redraw through
 * ChargeStateModel.RefreshCharge. Replies that carry a result go through Succeed first. On failure
 * that only shows a server notice and leaves the charge data untouched; on success it also queues
 * the player change. A successful shop purchase also asks the server again for the charge state
 * and the first-charge state. Both first-charge paths go through one SetState helper, so the state
 * and its three track points always change together.
 */
namespace model
{
    /// <summary>
    /// 充值: the replies of PlayerController's charge requests, applied to MyChargeManager and PlayerInfo;
    /// an open charge screen is refreshed.
    /// </summary>
    public class ChargeShopInfoModel : PlayerReplyModel<proto.m_player_charge_shop_buy_times_toc>
    {
        public ChargeShopInfoModel() : base(mypacket.PacketType.ChargeShopInfo) { }

        public override bool Update()
        {
            // The buy times are stored before the refresh, so an open screen redraws from the new
            // counts.
            mySingleton<MyChargeManager>.Instance.UpdateChargeShopList(message.buy_times);
            ChargeStateModel.RefreshCharge();
            return false;
        }
    }

    public class ChargeShopBuyModel : PlayerReplyModel<proto.m_player_charge_shop_buy_toc>
    {
        public ChargeShopBuyModel() : base(mypacket.PacketType.ChargeShopBuy) { }

        public override bool Update()
        {
            // On a failed result nothing below runs, so the buy times carried in this reply are
            // ignored.
            if (Succeed(message.result, message.player_change))
            {
                mySingleton<MyChargeManager>.Instance.UpdateChargeShopList(message.buy_times);
                // A purchase can change the charge totals and the first-charge status, so both are
                // requested again. Their replies update the manager later, so the refresh below
                // only shows the new buy times.
                mySingleton<MyNetManager>.Instance.playerController.GetChargeState();
                mySingleton<MyNetManager>.Instance.playerController.GetFirstChargeState();
                ChargeStateModel.RefreshCharge();
            }
            return false;
        }
    }

    public class ChargeStateModel : PlayerReplyModel<proto.m_player_charge_state_toc>
    {
        public ChargeStateModel() : base(mypacket.PacketType.ChargeState) { }

        public override bool Update()
        {
            mySingleton<MyChargeManager>.Instance.SetChargeState(message.state);
            RefreshCharge();
            return false;
        }

        /// <summary>
        /// Shared by the charge models. It does nothing when no charge screen instance exists, so
        /// replies can arrive while the screen is closed.
        /// </summary>
        internal static void RefreshCharge()
        {
            if (UICharge.Instance != null)
                UICharge.Instance.Refresh();
        }
    }

    public class ChargeAccAwardModel : PlayerReplyModel<proto.m_player_charge_acc_award_toc>
    {
        public ChargeAccAwardModel() : base(mypacket.PacketType.ChargeAccAward) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
            {
                // Moves the claimed id from acc_awards to acc_awards_got on the state object
                // returned by GetChargeState, so the refresh can show it as taken without another
                // state request.
                proto.t_charge_state state = mySingleton<MyChargeManager>.Instance.GetChargeState();
                state.acc_awards.Remove(message.id);
                state.acc_awards_got.Add(message.id);
                ChargeStateModel.RefreshCharge();
            }
            return false;
        }
    }

    public class ChargeContAwardModel : PlayerReplyModel<proto.m_player_charge_cont_award_toc>
    {
        public ChargeContAwardModel() : base(mypacket.PacketType.ChargeContAward) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
            {
                // Only removes the id; no list of claimed continuous awards is kept here.
                mySingleton<MyChargeManager>.Instance.GetChargeState().cont_awards.Remove(message.id);
                ChargeStateModel.RefreshCharge();
            }
            return false;
        }
    }

    public class PlayerChargeFirstStateModel : PlayerReplyModel<proto.m_player_charge_first_state_toc>
    {
        public PlayerChargeFirstStateModel() : base(mypacket.PacketType.ChargeFirstState) { }

        public override bool Update()
        {
            SetState((MyChargeManager.FirstChargeStateDef)message.state);
            return false;
        }

        /// <summary>
        /// Used by both the state reply and a successful claim. After storing the state, it queues
        /// the first-charge, first-charge button and activity track point types on
        /// MyTrackPointManager.
        /// </summary>
        internal static void SetState(MyChargeManager.FirstChargeStateDef state)
        {
            mySingleton<MyChargeManager>.Instance.FirstChargeState = state;
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.FirstCharge);
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.FirstChargeButton);
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Activity);
        }
    }

    public class PlayerGetChargeFirstModel : PlayerReplyModel<proto.m_player_charge_first_get_toc>
    {
        public PlayerGetChargeFirstModel() : base(mypacket.PacketType.ChargeGetFirstAward) { }

        public override bool Update()
        {
            // A successful claim sets the state to awarded locally instead of waiting for a state
            // reply.
            if (Succeed(message.result, message.player_change))
                PlayerChargeFirstStateModel.SetState(MyChargeManager.FirstChargeStateDef.awarded);
            return false;
        }
    }

    public class ChargeSectionAccModel : PlayerReplyModel<proto.m_player_section_charge_acc_toc>
    {
        public ChargeSectionAccModel() : base(mypacket.PacketType.ChargeSectionAcc) { }

        public override bool Update()
        {
            // Stored with no result check and no screen refresh.
            mySingleton<MyChargeManager>.Instance.SetSectionChargeState(message.state);
            return false;
        }
    }

    public class ChargeSectionAccAwardModel : PlayerReplyModel<proto.m_player_section_charge_acc_get_award_toc>
    {
        public ChargeSectionAccAwardModel() : base(mypacket.PacketType.ChargeSectionAcc_Award) { }

        public override bool Update()
        {
            // Only the shared result handling runs: a notice on failure, or the queued player
            // change on success. The section state is not changed here.
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    public class VipGiftModel : PlayerReplyModel<proto.m_player_get_vip_gift_toc>
    {
        public VipGiftModel() : base(mypacket.PacketType.PlayerGetVipGift) { }

        public override bool Update()
        {
            // The VIP gift track point is queued only after a successful claim.
            if (Succeed(message.result, message.player_change))
                mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.VipGift);
            return false;
        }
    }
}
