/*
 * Static wrapper over one shared log4net logger that writes info, warn and error messages, passing
 * each one on to boxShow as well. The logger starts out named after LogUtil. init swaps it for a
 * logger named after another type, and that change affects every later call from any caller.
 */
using System;
using System.Reflection;



namespace ToolsCommon.escort.util
{
    public class LogUtil
    {

        //当前类型
        static Type classType = MethodBase.GetCurrentMethod().DeclaringType;

        // 静态对象
        static log4net.ILog log = log4net.LogManager.GetLogger(classType);

        /// <summary>
        /// Replaces the shared logger rather than creating a separate one, so the last call to init
        /// decides which logger is used.
        /// </summary>
        public static log4net.ILog init(Type classType)
        {
            log = log4net.LogManager.GetLogger(classType);
            return log;
        }

        public static void info(string msg)
        {
            log.Info(msg);
            boxShow(msg, null);
        }

        public static void info(string msg, System.Exception e)
        {
            log.Info(msg, e);
            boxShow(msg, e);
        }

        public static void warn(string msg)
        {
            log.Warn(msg);
            boxShow(msg, null);
        }

        public static void warn(string msg, System.Exception e)
        {
            log.Warn(msg, e);
            boxShow(msg, e);

        }


        public static void error(string msg)
        {
            log.Error(msg);
            boxShow(msg, null);
        }
        public static void error(string msg, System.Exception e)
        {
            log.Error(msg, e);
            boxShow(msg, e);
        }
        private static void boxShow(string msg, Exception e)
        {
        }
    }
}
