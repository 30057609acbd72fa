using System;
namespace Configs
{
    /// <summary>
    /// Task row. taskParamete1 and taskParamete2 mean different things for each taskSectionId.
    /// </summary>
    [System.Serializable]
    public class task
    {
        /* 整数编号 任务ID */
		public int taskId;
		
		/* 任务类型 */
		public sbyte taskSectionId;
		
		/* 任务描述 */
		public string describe;
		
		/* 任务参数1 */
		public int taskParamete1;
		
		/* 任务参数2 */
		public int taskParamete2;
		
		public task() {}
		public task CopyData()
		{
		    task result = new task();
		    result.taskId = this.taskId;
		    result.taskSectionId = this.taskSectionId;
		    result.describe = this.describe;
		    result.taskParamete1 = this.taskParamete1;
		    result.taskParamete2 = this.taskParamete2;
		    return result;
		}
        /* 任务类型 */
        public enum TaskSectionIdEnum {
			/// <summary>
			/// Values 0 to 23 fit the sbyte taskSectionId. PATROL and EFENDPERIOD count down from
			/// taskParamete2 seconds; WINNING_RETURN grants rage on a win. Convert with an explicit cast.
			/// </summary>
			KILLBOSS = 0, KILLNUM = 1, KILLTIME = 2, KILLHERO = 3, HERONUM = 4, HEROHP = 5, EXPLORATION = 6, ESCORT = 7, CATCH = 8, DEFEND = 9, DEFEND_KILLBOSS = 10, KILLSPECIFIEMONSTER = 11, KILLSPECIFIEMONSTERINTIME = 12, FIGHT = 13, KILLALL = 14, MONSTERHP = 15, KILLALLMONSTERINTIME = 16, A = 17, B = 18, C = 19, D = 20, PATROL = 21, EFENDPERIOD = 22, WINNING_RETURN = 23,
		}
    }
}
