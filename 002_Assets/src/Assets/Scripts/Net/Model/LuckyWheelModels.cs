namespace model
{
    /// <summary>The lucky wheel's state: the wheel is open (its red dot) while the server gives one; the screen shows it.</summary>
    public class LuckyWheelStateModel : PlayerReplyModel<proto.m_lucky_wheel_state_toc>
    {
        public LuckyWheelStateModel() : base(mypacket.PacketType.Lucky_Wheel_State) { }

        public override bool Update()
        {
            // Any failure, or a state count other than one, closes the wheel.
            mySingleton<MyActivityManage>.Instance.OpenLucky = message.result == (int)proto.ResultTips.succeed && message.state.Count == 1;
            // The track point is queued on every reply, whether the wheel is open or closed.
            mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Lucky);
            UIThanksgiving ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Thanksgiving) as UIThanksgiving;
            if (ui != null)
                ui.SetInfo(message.state);
            return false;
        }
    }

    /// <summary>A spin: the wheel stops on the slot of the reply; the state (free spins, cost, stars) is asked again.</summary>
    public class LuckyWheelTurnModel : PlayerReplyModel<proto.m_lucky_wheel_turn_toc>
    {
        public LuckyWheelTurnModel() : base(mypacket.PacketType.Lucky_Wheel_Turn) { }

        public override bool Update()
        {
            // Succeed is given the player changes, which is why they are not applied here.
            if (Succeed(message.result, message.player_change))
            {
                UIThanksgiving ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Thanksgiving) as UIThanksgiving;
                if (ui != null)
                    ui.SetAwardResult(message.pos);
                // After a spin the state is asked for again, so free spins, cost and stars come
                // from the server.
                mySingleton<MyNetManager>.Instance.activitycontroller.GetLuckyState();
            }
            return false;
        }
    }
}
