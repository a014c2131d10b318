/*
 * Handles to-do and daily activity packets. It maps five reply types to models, returns null
 * otherwise, and sends list, finish, activity state and activity award requests.
 */
using System;

namespace control
{
	public class TodolistController : Controller
	{
		public TodolistController()
			: base(true)
		{
		}
		
		public override model.Model PaketMessageHandler(mypacket.PacketType eType)
		{
			model.Model model = null;
			switch (eType)
			{
			case mypacket.PacketType.Todolist_List:
			{
				model = new model.TodolistListModel();
				break;
			}
			case mypacket.PacketType.Todolist_Finish:
			{
				model = new model.TodolistFinishModel();
				break;
			}
            case mypacket.PacketType.Todolist_Update:
                {
                    model = new model.TodolistUpdateModel();
                    break;
                }
            case mypacket.PacketType.Daily_Activity_State:
                {
                    model = new model.DailyActivityStateModel();
                    break;
                }
            case mypacket.PacketType.Daily_Activity_Get_Award:
                {
                    model = new model.DailyActivityGetAwardModel();
                    break;
                }
			}
			return model;
		}

        public void GetList()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Todolist_List, true);
        }

        public void Finish(Int32 activityId)
        {
            proto.m_daily_activity_finish_tos tos = new proto.m_daily_activity_finish_tos();
            tos.activity_id = activityId;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Todolist_Finish, tos, true);
        }

        public void GetActivityState()
        {
            // DailyActivityStateModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Daily_Activity_State, true);
        }

        public void GetActivityAward()
        {
            // No award id is sent, and DailyActivityGetAwardModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Daily_Activity_Get_Award, true);
        }
	}
}
