namespace model
{
    // The task, daily activity and rank replies: a failing result shows its server notice and awards change
    // the player; the update pushes are only parsed.
    public class TaskListModel : PlayerReplyModel<proto.m_task_list_toc>
    {
        public TaskListModel() : base(mypacket.PacketType.Task_List) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class TaskFinishModel : PlayerReplyModel<proto.m_task_finish_toc>
    {
        public TaskFinishModel() : base(mypacket.PacketType.Task_Finish) { }

        public override bool Update()
        {
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    /// <summary>
    /// Only a constructor: the Task_Update push gets no handling of its own in this class.
    /// </summary>
    public class TaskUpdateModel : PlayerReplyModel<proto.m_task_update_toc>
    {
        public TaskUpdateModel() : base(mypacket.PacketType.Task_Update) { }
    }

    public class TodolistListModel : PlayerReplyModel<proto.m_daily_activity_list_toc>
    {
        public TodolistListModel() : base(mypacket.PacketType.Todolist_List) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class TodolistFinishModel : PlayerReplyModel<proto.m_daily_activity_finish_toc>
    {
        public TodolistFinishModel() : base(mypacket.PacketType.Todolist_Finish) { }

        public override bool Update()
        {
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    public class TodolistUpdateModel : PlayerReplyModel<proto.m_daily_activity_update_toc>
    {
        public TodolistUpdateModel() : base(mypacket.PacketType.Todolist_Update) { }
    }

    public class DailyActivityStateModel : PlayerReplyModel<proto.m_daily_activity_state_toc>
    {
        public DailyActivityStateModel() : base(mypacket.PacketType.Daily_Activity_State) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }

    public class DailyActivityGetAwardModel : PlayerReplyModel<proto.m_daily_activity_get_award_toc>
    {
        public DailyActivityGetAwardModel() : base(mypacket.PacketType.Daily_Activity_Get_Award) { }

        public override bool Update()
        {
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    /// <summary>
    /// Only the result is checked; the ranking in the reply is not kept by this model.
    /// </summary>
    public class RankInfoModels : PlayerReplyModel<proto.m_rank_info_toc>
    {
        public RankInfoModels() : base(mypacket.PacketType.Rank_Info) { }

        public override bool Update()
        {
            Succeed(message.result, null);
            return false;
        }
    }
}
