using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Threading;
using Elviria.Models;
using Elviria.Resources;
using Elviria.Properties;
using log4net.Core;

namespace Elviria.ViewModels
{
    /// <summary>
    /// The constructor and the logging actions of MAM_ViewModel.
    /// </summary>
    public partial class MAM_ViewModel
    {
        /// <summary>
        /// Creates the window model and joins the login and main views to the handlers of this
        /// class, creates the workers and timers, then runs the one-time setup: MT version support,
        /// white-label colours, the settings file, the saved theme and the configured log level.
        /// </summary>
        public MAM_ViewModel()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            MAM_M = new MAM();
            try
            {
                MAM_M.NotifyError += NotifyErrorNow;

                Login_ViewModel login_VM = MAM_M.Login_UserControl.Login_VM;
                login_VM.TryLogin += Login_VM_TryLogin;
                login_VM.NotifyError += NotifyErrorNow;

                Main_ViewModel main_VM = MAM_M.Main_UserControl.Main_VM;
                main_VM.RefreshAllocationTable += Main_VM_RefreshAllocationTable;
                main_VM.RefreshMasterOrdersTable += Main_VM_RefreshMasterOrdersTable;
                main_VM.ApplyAllocationChanges += Main_VM_ApplyAllocationChanges;
                main_VM.MasterOrderSelected += Main_VM_MasterOrderSelected;
                main_VM.FullRefresh += Main_VM_FullRefresh;
                main_VM.DemoButton += Main_VM_DemoButton;
                main_VM.NotifyError += NotifyErrorNow;
                MAM_M.Main_UserControl.UpdateLanguage += Main_UserControl_UpdateLanguage;

                GetAllocationsWorker = CreateWorker(GetAllocationsWorker_DoWork, GetAllocationsWorker_RunWorkerCompleted);
                GetMasterOrdersWorker = CreateWorker(GetMasterOrdersWorker_DoWork, GetMasterOrdersWorker_RunWorkerCompleted);
                GetSubOrdersWorker = CreateWorker(GetSubOrdersWorker_DoWork, GetSubOrdersWorker_RunWorkerCompleted);
                TryManagerLogin = CreateWorker(TryManagerLogin_DoWork, TryManagerLogin_RunWorkerCompleted);

                // Login and refresh give up after Timeout seconds; the progress poll and the
                // dialog countdown tick once a second.
                LoginTimeoutTimer = CreateTimer(TimeSpan.FromSeconds(Timeout), LoginTimeoutTimer_Tick);
                RefreshTimeoutTimer = CreateTimer(TimeSpan.FromSeconds(Timeout), RefreshTimeoutTimer_Tick);
                ProgressUpdateTimer = CreateTimer(TimeSpan.FromSeconds(1), ProgressUpdateTimer_Tick);
                DialogBoxesTimeoutsTimer = CreateTimer(TimeSpan.FromSeconds(1), DialogBoxesTimeoutsTimerTick);

                MAM_M.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                CheckMTSupport();
                ReadColourFiles();
                FindSettingsFile();
                LoadXml();

                // ToggleColourAction flips the theme, so it starts from the opposite of the saved
                // one and ends on it, with the palette and brushes applied.
                MAM_M.IsLightTheme = !Settings.Default.IsLightTheme;
                ToggleColourAction(null);

                ShowLoggingLevel(((log4net.Repository.Hierarchy.Logger)Elviria.Resources.Logger.Log.Logger).EffectiveLevel);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        private static BackgroundWorker CreateWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += completed;
            return worker;
        }

        private static DispatcherTimer CreateTimer(TimeSpan interval, EventHandler tick)
        {
            DispatcherTimer dispatcherTimer = new DispatcherTimer { Interval = interval };
            dispatcherTimer.Tick += tick;
            return dispatcherTimer;
        }

        public void SetLoggingAllAction(Object obj)
        {
            SetLogLevel(Level.All);
        }

        public void SetLoggingDebugAction(Object obj)
        {
            SetLogLevel(Level.Debug);
        }

        public void SetLoggingErrorAction(Object obj)
        {
            SetLogLevel(Level.Error);
        }

        public void SetLoggingOffAction(Object obj)
        {
            SetLogLevel(Level.Off);
        }

        /// <summary>
        /// Sets the level of the "MAMLogger" logger for the rest of the run (a change of the
        /// config file, which is watched, sets it back) and ticks the matching menu flag.
        /// </summary>
        private void SetLogLevel(Level level)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                ((log4net.Repository.Hierarchy.Logger)Elviria.Resources.Logger.Log.Logger).Level = level;
                ShowLoggingLevel(level);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Clears the four logging flags and sets the one of the nearest level at or below the
        /// given one: Off; Error (Error, Fatal); Debug (Debug to Warn); All (anything finer).
        /// </summary>
        private void ShowLoggingLevel(Level level)
        {
            ClearLoggingFlags();
            if (level >= Level.Off)
                MAM_M.LoggingOff = true;
            else if (level >= Level.Error)
                MAM_M.LoggingError = true;
            else if (level >= Level.Debug)
                MAM_M.LoggingDebug = true;
            else
                MAM_M.LoggingAll = true;
        }
    }
}
