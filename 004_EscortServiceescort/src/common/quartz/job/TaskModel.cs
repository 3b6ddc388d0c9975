using EscortService.escort.cloud.events;
using Quartz;
using ToolsCommon.escort.util;

namespace EscortService.escort.common.quartz.job
{
    /// <summary>
    /// A scheduled task: TaskServer schedules it by these names and cron, and Quartz runs it, which
    /// starts the cloud event service that JobName names.
    /// </summary>
    public class TaskModel : IJob
    {
        public string JobName { get; set; }

        public string JobGroup { get; set; }

        public string Trigger { get; set; }

        public string JobCron { get; set; }

        public void Execute(IJobExecutionContext context)
        {
            string trigger = context.Trigger.Key.Name;
            switch (context.JobDetail.Key.Name)
            {
                case nameof(StationEventService):
                    StationEventService.execute(trigger);
                    break;
                case nameof(OrderEventService):
                    OrderEventService.execute(trigger);
                    break;
                case nameof(CmdEventService):
                    CmdEventService.execute(trigger);
                    break;
                default:
                    LogUtil.warn("未知任务：" + context.JobDetail.Key.Name);
                    break;
            }
        }
    }
}
