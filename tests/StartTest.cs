/*
 * Starts the program once and checks its startup work: a db_version row of 1 and 21 tables in
 * escort_server, and TaskServer's Quartz scheduler started with three jobs in group cloud. After
 * the main window closes, the scheduler must be shut down and ProgramHost.PORT must no longer
 * answer.
 */
using System;
using EscortService.escort.common.quartz;
using Quartz;
using Quartz.Impl.Matchers;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class StartTest
    {
        private static IScheduler scheduler()
        {
            // The private static scheduler field is read by reflection. The helper runs through
            // program.get, so it reads the TaskServer of the program's domain.
            return (IScheduler)typeof(TaskServer).GetField("scheduler", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void startMakesTablesServesAndSchedulesUntilTheMainWindowCloses()
        {
            using (ProgramHost program = new ProgramHost(true))
            {
                Assert.Equal("1", ProgramHost.sql("escort_server", "select context from sys_config where code='db_version'"));
                Assert.Equal(21L, Convert.ToInt64(ProgramHost.sql("information_schema", "select count(*) from TABLES where table_schema='escort_server'")));
                Assert.Equal(3, (int)program.get(() => AppDomain.CurrentDomain.SetData("r", scheduler().GetJobKeys(GroupMatcher<JobKey>.GroupEquals("cloud")).Count)));
                Assert.True((bool)program.get(() => AppDomain.CurrentDomain.SetData("r", scheduler().IsStarted)));
                program.close();
                Assert.True((bool)program.get(() => AppDomain.CurrentDomain.SetData("r", scheduler().IsShutdown)));
                Assert.False(ProgramHost.portAnswers(ProgramHost.PORT));
            }
        }
    }
}
