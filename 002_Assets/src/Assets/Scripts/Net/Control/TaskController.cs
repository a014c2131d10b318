/*
 * Sends task list and finish requests and maps the list, finish and update replies to models, with
 * null for any other type.
 */
using System;

namespace control
{
	public class TaskController : control.Controller
	{
		public TaskController()
			: base(true)
		{
		}
		
		public override model.Model PaketMessageHandler(mypacket.PacketType eType)
		{
			model.Model model = null;
			switch (eType)
			{
			case mypacket.PacketType.Task_List:
			{
				model = new model.TaskListModel();
				break;
			}
			case mypacket.PacketType.Task_Finish:
			{
				model = new model.TaskFinishModel();
				break;
			}
			case mypacket.PacketType.Task_Update:
			{
				model = new model.TaskUpdateModel();
				break;
			}
			}
			// Task_Update has a model here but no request method in this class.
			return model;
		}

        public void GetTaskList()
        {
			mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Task_List, true);
        }

        public void FinishTask(Int32 taskId)
        {
			proto.m_task_finish_tos tos = new proto.m_task_finish_tos();
			// Only the task id is sent, and TaskFinishModel handles the reply.
			tos.task_id = taskId;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Task_Finish, tos, true);
        }
	}
}
