using log4net;

namespace Elviria.Resources
{
    public static partial class Logger
    {
        /// <summary>
        /// Registers the custom _APP_ level (CustomLogLevel.App, used by ILog.Always) in the
        /// repository, so the configuration and the layouts know it by name.
        /// </summary>
        private static void AddLogLevel()
        {
            LogManager.GetRepository().LevelMap.Add(CustomLogLevel.App);
        }
    }
}
