/*
 * Adds a log4net level just below Off, so it passes nearly every threshold.
 */
using System;
using log4net.Core;

namespace Elviria.Resources
{
    public static class CustomLogLevel
    {
        #region Fields

        public static readonly Level App = new Level(Int32.MaxValue - 1, "_APP_");

        #endregion Fields
    }
}
