/*
 * Registers cron-scheduled jobs with one shared Quartz scheduler built from the default
 * StdSchedulerFactory settings. The scheduler is started on first use and shut down on request.
 */
using System.Collections.Generic;
using EscortService.escort.common.quartz.job;
using Quartz;
using Quartz.Impl;

namespace EscortService.escort.common.quartz {
    public class TaskServer {
        private static readonly StdSchedulerFactory factory = new StdSchedulerFactory();
        private static readonly IScheduler scheduler = factory.GetScheduler();

        public static void addTasks(List<TaskModel> tasks) {
            Dictionary<IJobDetail, Quartz.Collection.ISet<ITrigger>> createJobs = new Dictionary<IJobDetail, Quartz.Collection.ISet<ITrigger>>();

            foreach (TaskModel model in tasks) {
                // TaskModel serves both as the job class and as the source of the job's name,
                // group, trigger name and cron expression.
                IJobDetail job = JobBuilder.Create<TaskModel>().WithIdentity(model.JobName, model.JobGroup).Build();
                // The trigger shares the job's group and fires on JobCron.
                ITrigger trigger = TriggerBuilder.Create().Build()
                    .GetTriggerBuilder().WithIdentity(model.Trigger, model.JobGroup)
                    .WithCronSchedule(model.JobCron).Build();
                Quartz.Collection.ISet<ITrigger> triggerSet = new Quartz.Collection.HashSet<ITrigger>(new List<ITrigger>() { trigger });
                createJobs.Add(job, triggerSet);
            }

            // Passing true replaces any stored job or trigger with the same identity, so
            // registering the same task list again updates it instead of failing.
            scheduler.ScheduleJobs(createJobs, true);
            if (!scheduler.IsStarted) {
                scheduler.Start();
            }
        }

        private static void addTask(TaskModel task) {
            IJobDetail job = JobBuilder.Create<TaskModel>().Build();
            job.GetJobBuilder().WithIdentity(task.JobName, task.JobGroup).Build();
            ITrigger trigger = TriggerBuilder.Create().Build();
            trigger = trigger.GetTriggerBuilder().WithIdentity(task.Trigger, task.JobGroup).Build();
            trigger = trigger.GetTriggerBuilder().WithCronSchedule(task.JobCron).Build();
            scheduler.ScheduleJob(job, trigger);
            if (!scheduler.IsStarted) {
                scheduler.Start();
            }
        }

        /// <summary>
        /// A shut-down Quartz scheduler cannot be started again, and this field is readonly, so
        /// tasks cannot run after this call.
        /// </summary>
        public static void closeTask() {
            if (scheduler != null && scheduler.IsStarted) {
                scheduler.Shutdown();
            }
        }
    }
}
