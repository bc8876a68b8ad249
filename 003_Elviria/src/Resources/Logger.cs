/*
 * Provides one lazily created log4net logger for the application, configured from a config file
 * that is then watched for changes. The first read of Log configures the logger under a lock,
 * calls AddLogLevel and fetches the named logger; later reads return the cached instance.
 * GetLogFileName looks up the file appender by name and returns its file.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;

namespace Elviria.Resources
{
    public static partial class Logger
    {
        #region Fields

        private static ILog clog = null;
        private static readonly object _lock = new object();

        private static readonly string appenderName = "MAMFileAppender";

        #endregion Fields

        #region Properties

        public static ILog Log
        {
            get
            {
                // Checked without the lock first, then checked again inside ConfigureandWatch, so
                // concurrent first reads configure only once.
                if (clog == null)
                    ConfigureandWatch();

                return clog;
            }
        }

        #endregion Properties

        #region Methods

        private static void ConfigureandWatch(string file = "")
        {
            lock (_lock)
            {
                if (clog == null)
                {
                    // Log passes no file, so reads through Log always take this fallback to the
                    // executable's config file.
                    if (file == "" || !File.Exists(file))
                        file = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;

                    XmlConfigurator.ConfigureAndWatch(new FileInfo(file));

                    AddLogLevel();

                    clog = LogManager.GetLogger("MAMLogger");
                }
            }
        }

        public static FileInfo GetLogFileName()
        {
            // Requires a FileAppender whose name matches appenderName to be configured.
            return new FileInfo(
                LogManager.GetRepository().GetAppenders().OfType<FileAppender>().FirstOrDefault(fa => fa.Name == appenderName).File);
        }
        #endregion Methods
    }
}
