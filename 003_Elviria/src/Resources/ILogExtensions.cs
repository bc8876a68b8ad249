/*
 * Adds ILog extension methods for three levels that have no built-in shortcuts: the custom App
 * level through Always, plus Verbose and Trace. Each level gets three forms: message with
 * exception, message only with a null exception, and a Format form built with string.Format. All
 * of them go through the one private Log call.
 */
using System;
using System.Reflection;
using log4net.Core;

namespace Elviria.Resources
{
    public static class ILogExtensions
    {
        private static void Log(this log4net.ILog log, Level level, object message, Exception exception)
        {
            // Passes this class as the caller boundary, so log4net location info points at the
            // code that called these wrappers, not at the wrappers.
            log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, level, message, exception);
        }

        #region App

        public static void Always(this log4net.ILog log, object message, Exception exception)
        {
            log.Log(CustomLogLevel.App, message, exception);
        }

        public static void Always(this log4net.ILog log, object message)
        {
            log.Always(message, null);
        }

        /// <summary>
        /// string.Format runs before any level filtering, so the text is built even when it will be
        /// dropped. A malformed format throws FormatException.
        /// </summary>
        public static void AlwaysFormat(this log4net.ILog log, string format, params object[] args)
        {
            log.Always(string.Format(format, args), null);
        }

        #endregion App

        #region Verbose

        public static void Verbose(this log4net.ILog log, object message, Exception exception)
        {
            log.Log(Level.Verbose, message, exception);
        }

        public static void Verbose(this log4net.ILog log, object message)
        {
            log.Verbose(message, null);
        }

        public static void VerboseFormat(this log4net.ILog log, string format, params object[] args)
        {
            log.Verbose(string.Format(format, args), null);
        }

        #endregion Verbose

        #region Trace

        public static void Trace(this log4net.ILog log, object message, Exception exception)
        {
            log.Log(Level.Trace, message, exception);
        }

        public static void Trace(this log4net.ILog log, object message)
        {
            log.Trace(message, null);
        }

        public static void TraceFormat(this log4net.ILog log, string format, params object[] args)
        {
            log.Trace(string.Format(format, args), null);
        }

        #endregion Trace
    }
}
