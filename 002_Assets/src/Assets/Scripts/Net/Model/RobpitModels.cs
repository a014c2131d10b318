/*
 * Turns each robpit reply into a single step bound to its PacketType through the base constructor.
 * Every Update here returns false, so MyModelManager drops the model after that one run. Most of
 * them only hand their result to Succeed, passing null where they pass no player change. The
 * challenge reply skips Succeed and hands its whole message to setChallenge. Only the challenge
 * result makes a further call depend on what Succeed returns.
 */
namespace model
{
    // The robpit replies: a failing result shows its server notice, awards change
    // the player, the challenge goes to MyRobpitManager (seed and time) and its result starts the cooldown.
    public class RobpitPitListModel : PlayerReplyModel<proto.m_robpit_pit_list_toc>
    {
        public RobpitPitListModel() : base(mypacket.PacketType.Robpit_Pit_List) { }

        public override bool Update()
        {
            // Only the result is handed on; the list data in the message is not read by this
            // model.
            Succeed(message.result, null);
            return false;
        }
    }

    public class RobpitInfoModel : PlayerReplyModel<proto.m_robpit_info_toc>
    {
        public RobpitInfoModel() : base(mypacket.PacketType.Robpit_Info) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class RobpitMyPitModel : PlayerReplyModel<proto.m_robpit_my_pit_toc>
    {
        public RobpitMyPitModel() : base(mypacket.PacketType.Robpit_My_Pit) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class RobpitOccupyModel : PlayerReplyModel<proto.m_robpit_occupy_toc>
    {
        public RobpitOccupyModel() : base(mypacket.PacketType.Robpit_Occupy) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class RobpitChallengeModel : PlayerReplyModel<proto.m_robpit_challenge_toc>
    {
        public RobpitChallengeModel() : base(mypacket.PacketType.Robpit_Challenge) { }

        public override bool Update()
        {
            // No result check here: setChallenge gets the message whatever its result.
            mySingleton<MyRobpitManager>.Instance.setChallenge(message);
            return false;
        }
    }

    public class RobpitChallengeResultModel : PlayerReplyModel<proto.m_robpit_challenge_result_toc>
    {
        public RobpitChallengeResultModel() : base(mypacket.PacketType.Robpit_Challenge_Result) { }

        public override bool Update()
        {
            // SetTime runs only when Succeed returns true, so a failed challenge result leaves the
            // manager's time as it was.
            if (Succeed(message.result, message.player_change))
                mySingleton<MyRobpitManager>.Instance.SetTime();
            return false;
        }
    }

    public class RobpitChangeDefendersModel : PlayerReplyModel<proto.m_robpit_change_defenders_toc>
    {
        public RobpitChangeDefendersModel() : base(mypacket.PacketType.Robpit_Change_Defenders) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class RobpitGiveupModel : PlayerReplyModel<proto.m_robpit_giveup_toc>
    {
        public RobpitGiveupModel() : base(mypacket.PacketType.Robpit_Giveup) { }

        public override bool Update()
        {
            // Apart from the challenge result, this is the only robpit model that passes its
            // player_change to Succeed.
            Succeed(message.result, message.player_change);
            return false;
        }
    }
}
