using System.Threading;

namespace EscortService.escort.common.thread
{
    public class ThreadFactory
    {
        /// <summary>
        /// Runs the work on a pool thread, so a scheduled job returns at once.
        /// </summary>
        public static void addThread(WaitCallback callback)
        {
            ThreadPool.QueueUserWorkItem(callback);
        }
    }
}
