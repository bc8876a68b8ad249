/*
 * Drives a WPF client that logs a MAM master account into MetaTrader 4 or 5, loads the master's
 * data, allocation table, master orders and sub orders, and sends allocation changes back to the
 * server plugin. Each request is an XML-like string wrapped in an St element by
 * CommonMessageHeader and CommonMessageTrailer. Send routes it through the MT4 manager, the MT5
 * custom command or a raw TCP socket, and hands the reply straight to ProcessTaggedResponse, which
 * switches on its Cmd tag. Replies split into blocks are parsed by background workers that read
 * their input from shared fields. Each worker's completion either asks for the next block under
 * the same UID or finishes the table. Dispatcher timers bound the login and refresh attempts and
 * poll progress while allocation updates run; colour files, the settings XML and the chosen
 * language are read from and saved to disk.
 */
using Elviria.MT4Net;
using Elviria.Resources;
using static Elviria.Resources.Utils;
using Elviria.Models;
using Elviria.Properties;
using Elviria.Validators;
using Elviria.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using log4net;
using MaterialDesignThemes.Wpf;
using TranslateMe;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using System.Net.Sockets;
using QuasaVo.MT5CommonAPI;
using QuasaVo.MT5ManagerAPI;

namespace Elviria.ViewModels
{
    public partial class MAM_ViewModel : IDisposable
    {
        /// <summary>
        /// Parses allocation blocks off the UI thread. ParseAllocationDataResponse sets the block
        /// text and the last-block flag in the two fields below just before RunWorkerAsync, and
        /// both DoWork and RunWorkerCompleted read them back from there.
        /// </summary>
        private BackgroundWorker GetAllocationsWorker;
        private string AllocationsDataWorker;
        private bool AllocationsIsLastWorker;

        /// <summary>
        /// Same hand-over pattern as the allocation worker, for GET_MORDERS_RESP blocks: the text
        /// and last-block flag are stored before the worker starts and read by its DoWork and
        /// RunWorkerCompleted.
        /// </summary>
        private BackgroundWorker GetMasterOrdersWorker;
        private string MasterOrderDataWorker;
        private bool MasterOrderIsLastWorker;

        /// <summary>
        /// Worker for GET_SORDERS_RESP blocks; besides the text and last-block flag,
        /// masterOrderWorker carries the master OrderDataItem whose SubOrderData the parsed rows
        /// are added to.
        /// </summary>
        private BackgroundWorker GetSubOrdersWorker;
        private string SubOrderDataWorker;
        private bool SubOrderIsLastWorker;
        private OrderDataItem masterOrderWorker;

        /// <summary>
        /// Runs EnsureManagerLogin off the UI thread during login; DoWork stores the boolean
        /// outcome and the raw return code here so RunWorkerCompleted can either send the logon
        /// message or report the failure code.
        /// </summary>
        private BackgroundWorker TryManagerLogin;
        private bool ManagerLoginResult;
        private MTRetCode ManagerLoginRetCode;

        /// <summary>
        /// Colour names read from the WL colour files. They stay empty if a file is missing, and
        /// TranslateColour then falls to its default case for them.
        /// </summary>
        private string accentColourLight = "";
        private string accentColourDark = "";
        private string primaryColourLight = "";
        private string primaryColourDark = "";
        /// <summary>
        /// Set only by CheckMTSupport from the first lines of the two connection files; both start
        /// false, so a missing file leaves neither version flagged as supported.
        /// </summary>
        private bool connectionSupportedMT4 = false;
        private bool connectionSupportedMT5 = false;
        /// <summary>
        /// Countdown loaded into the market-closed confirmation dialog. With the post-decrement
        /// test in DialogBoxesTimeoutsTimerTick it closes on the 21st tick: the values 20 down to 1
        /// are each not below 1, and the value 0 is.
        /// </summary>
        private const int Timeout = 20;
        /// <summary>
        /// Countdown for the progress dialog, in ProgressUpdateTimer ticks. The tick that sees the
        /// value 1 before decrementing is the 180th, and it stops polling and shows the timed-out
        /// text.
        /// </summary>
        private const int ProgressTimeout = 180;
        /// <summary>
        /// Written into every Ver tag by CommonMessageHeader, and the lowest plugin version an
        /// MLOGIN_RESP may report before the login is refused.
        /// </summary>
        private const int ProtocolVersion = 2;
        bool isFirstRefresh = true;
        bool taskOperation = false;

        /// <summary>
        /// Raised by DisplaySnackbarMessage with the text to show. Subscribers get this view model
        /// as the sender.
        /// </summary>
        public event SingleStringEventHandler DataReceived;
        public event SingleStringEventHandler NotifyError;
        public event EventHandler ClearPassword;

        /// <summary>
        /// Re-raises an error from another component as this view model's NotifyError, with this
        /// object as sender; only the string is carried over.
        /// </summary>
        private void NotifyErrorNow(object sender, SingleStringEventArgs args)
        {
            NotifyError?.Invoke(this, new SingleStringEventArgs(args.str));
        }

        private void DisplaySnackbarMessage(string message)
        {
            DataReceived?.Invoke(this, new SingleStringEventArgs(message));
        }

        /// <summary>
        /// Started in Login_VM_TryLogin before ConnectToMT. Success and failure paths stop it
        /// through CancelLoginTimeoutTimer or ErrorBeforeLoginTimeout; if neither runs first, its
        /// tick reports the attempt as timed out.
        /// </summary>
        private DispatcherTimer LoginTimeoutTimer;
        /// <summary>
        /// Started by FullRefresh and stopped when the last master orders block is done, on a
        /// reported error, or by its own tick, which re-enables Refresh.
        /// </summary>
        private DispatcherTimer RefreshTimeoutTimer;

        /// <summary>
        /// Drives the allocation update progress dialog. Each tick polls the request status on MT5,
        /// counts down DisplayTimeout and finalises the dialog once ProgressComplete is set.
        /// </summary>
        private DispatcherTimer ProgressUpdateTimer;
        /// <summary>
        /// Counts down the market-closed confirmation dialog shown by
        /// HandleUpdateAllocationsResponseFailure and closes it when the count runs out.
        /// </summary>
        private DispatcherTimer DialogBoxesTimeoutsTimer;
        /// <summary>
        /// The one progress dialog shared by ApplyAllocationChanges, ShowMT4ProgressDialogue,
        /// DisplayProgressDialogue, ProgressUpdateHandler and the timer tick. It is reset to null
        /// at the start of each update run so the next show creates a fresh dialog.
        /// </summary>
        private Dialog_Progress_UserControl UpdateAllocationProgressDialogue;
        private Dialog_YesNo_UserControl UpdateAllocationsResponseFailureDialogue;

        /// <summary>
        /// BuildUpdateAllocationDataRequest closes an MT4 page once this many changed rows are in
        /// it; MT5 requests are never split.
        /// </summary>
        private int MT4PageSize = 1000; //Number of accounts we can update per request (depending on the dealing plugin settings, this maybe smaller).

        /// <summary>
        /// Shared model holding connection details, the MT4 and MT5 managers, the child controls,
        /// the settings XML and the allocation progress checker; almost every method here reads or
        /// writes through it.
        /// </summary>
        public MAM MAM_M { get; set; }
        /// <summary>
        /// Set on each login attempt from the selected version. It decides whether update pages are
        /// sent inline or through Task.Run, whether status is polled, and whether UPD_ALLOC_RESP is
        /// marshalled to the dispatcher.
        /// </summary>
        public bool isMT5 { get; set; }

        /// <summary>
        /// Counts down the market-closed confirmation while it is open. When the count runs out,
        /// the dialog is closed with false and the timer stops.
        /// </summary>
        private void DialogBoxesTimeoutsTimerTick(object sender, EventArgs e)
        {
            if(UpdateAllocationsResponseFailureDialogue != null )
            {
                // Post-decrement: the value is tested before it drops. Starting from Timeout = 20,
                // ticks one to twenty see 20 down to 1 and keep the dialog, and the 21st sees 0
                // and closes it.
                if (UpdateAllocationsResponseFailureDialogue.DisplayTimeout-- < 1)
                {
                    Elviria.Resources.Logger.Log.DebugFormat("Stopping Timer dialogue timeout timer");
                    // Closing with false reaches ContinueOnMarketFail, which reloads the
                    // allocation table instead of resending the update without the market check.
                    DialogHost.CloseDialogCommand.Execute(false, UpdateAllocationsResponseFailureDialogue);

                    DialogBoxesTimeoutsTimer.Stop();
                }
            }
           
        }

       

        /// <summary>
        /// One progress tick: polls status on MT5, runs the timeout countdown and, once
        /// ProgressUpdateHandler has flagged completion, turns the dialog's button into OK and
        /// stops the timer.
        /// </summary>
        private void ProgressUpdateTimer_Tick(object sender, EventArgs e)
        {
            // if its MT5 we request for status update
            if (this.isMT5)
            {
                // MT5 learns progress only by polling GET_REQSTS_REQ once per tick; for MT4
                // progress comes from the UPD_ALLOC_RESP of each page.
                GetRequestStatus();
            }

            // Tested before the decrement, so with DisplayTimeout = 180 the 180th tick sees 1 and
            // ends polling; a dialog that never had its countdown set starts from whatever value
            // the control holds.
            if (UpdateAllocationProgressDialogue.DisplayTimeout-- == 1)
            {

                ProgressUpdateTimer.Stop();

                UpdateAllocationProgressDialogue.UpdateState(
                    TranslateMe.TM.Tr("PRO4", "Progress update timed out", null),
                    TranslateMe.TM.Tr("PRO5", "Progress status request timed out.", null) + Environment.NewLine +
                    TranslateMe.TM.Tr("THE5", "The server might still be processing the request.", null),
                    TranslateMe.TM.Tr("OK1", "OK", null),
                    true);

            }


            // ProgressComplete is set by ProgressUpdateHandler when all orders are accounted for,
            // whether or not some failed. It is cleared here so the dialog is finalized once.
            if (ProgressComplete)
            {
                ProgressComplete = false;
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = TranslateMe.TM.Tr("OK1", "OK", null);
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.EnableCancel = true;
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressBarVisibility = false;

                ProgressUpdateTimer.Stop();
            }
        }
        /// <summary>
        /// Timer used only by the demo button to feed fake progress into the dialog.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// The handler is removed before it is added, so repeated clicks leave one tick handler
        /// instead of stacking several.
        /// </summary>
        private void Main_VM_DemoButton(object sender, EventArgs e)
        {
            timer.Interval = TimeSpan.FromSeconds(10);
            timer.Tick -= timer_Tick;
            timer.Tick += timer_Tick;

            timer.Start();
        }

        /// <summary>
        /// Every tick shows the progress dialog and feeds ProgressUpdateHandler a Processing status
        /// built from the dummy counters.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            DisplayProgressDialogue();
            ProgressUpdateHandler(new AllocationUpdateStatusEventArgs(RequestState.Processing, dummyMax, 1, dummyMax, dummyProgress++, 0, 1, null));

            // dummyProgress is post-incremented into the arguments, so with dummyMax = 1 the
            // values passed cycle 0, 1, 0, 1.
            if (dummyProgress > dummyMax)
            {
                dummyProgress = 0;
            }
        }
        int dummyProgress = 0;
        int dummyMax = 1;
        private int theme = 0;

        /// <summary>
        /// Sets the translator to "en" directly, then UpdateLanguage sets it again from
        /// MAM_M.SelectedLanguage and saves that, so the selected language is what ends up active.
        /// </summary>
        private void Main_UserControl_UpdateLanguage(object sender, EventArgs e)
        {
            TM.Instance.CurrentLanguage = "en";
            UpdateLanguage();
        }

        /// <summary>
        /// Reads the first line of each connection file next to the executable and enables MT4, MT5
        /// or both on the login screen; a file whose first line is exactly "Not Supported" disables
        /// that version.
        /// </summary>
        private void CheckMTSupport()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string fileNameMT4 = AppDomain.CurrentDomain.BaseDirectory + "connectionInfoMT4.dat";
                string fileNameMT5 = AppDomain.CurrentDomain.BaseDirectory + "connectionInfoMT5.dat";

                // Both files must exist; if either is missing, both flags keep their initial
                // false, so DualMTSupport becomes false and no version is preselected.
                if (File.Exists(fileNameMT4) && File.Exists(fileNameMT5))
                {
                    // First() throws on an empty file; the exception is logged by the catch below
                    // and the remaining assignments are skipped.
                    string text = File.ReadLines(fileNameMT4).First();
                    if (text.Equals("Not Supported"))
                    {
                        connectionSupportedMT4 = false;
                    }
                    else
                    {
                        connectionSupportedMT4 = true;
                    }

                    text = File.ReadLines(fileNameMT5).First();
                    if (text.Equals("Not Supported"))
                    {
                        connectionSupportedMT5 = false;
                    }
                    else
                    {
                        connectionSupportedMT5 = true;
                    }
                }

                // Non-short-circuit & on two bools. For example, MT4 supported and MT5 not gives
                // DualMTSupport false and selects "MT4" in the check below.
                MAM_M.Login_UserControl.Login_VM.Login_M.DualMTSupport = connectionSupportedMT4 & connectionSupportedMT5;

                if (connectionSupportedMT4 & !connectionSupportedMT5)
                {
                    MAM_M.Login_UserControl.Login_VM.Login_M.SelectedMTVersion = "MT4";
                }

                if (!connectionSupportedMT4 & connectionSupportedMT5)
                {
                    MAM_M.Login_UserControl.Login_VM.Login_M.SelectedMTVersion = "MT5";
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the light and dark accent colour names. Marker lines "Light Accent Colour:" and
        /// "Dark Accent Colour:" each take the next line not starting with "//" as their value.
        /// </summary>
        private void ReadWLAccentColourFile()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "WLAccentColour.txt";
                if (File.Exists(fileName))
                {
                    string[] lines = System.IO.File.ReadAllLines(fileName);
                    bool lineBeforeLightTheme = false;
                    bool lineBeforeDarkTheme = false;
                    foreach (var line in lines)
                    {
                        if (line.Equals("Light Accent Colour:"))
                        {
                            lineBeforeLightTheme = true;
                        }
                        else if (line.Equals("Dark Accent Colour:"))
                        {
                            lineBeforeDarkTheme = true;
                        }
                        else if (!line.StartsWith("//"))
                        {
                            if (lineBeforeLightTheme)
                            {
                                accentColourLight = line;
                                lineBeforeLightTheme = false;
                            }
                            else if (lineBeforeDarkTheme)
                            {
                                accentColourDark = line;
                                // The dark value ends the scan, so anything after it, including a
                                // later light marker, is ignored.
                                break;
                            }
                        }
                    }

                    // Defaults are applied only when the file exists. Without the file both names
                    // stay empty and TranslateColour picks its default case.
                    if (accentColourLight.Equals(""))
                    {
                        accentColourLight = "Purple";
                    }

                    if (accentColourDark.Equals(""))
                    {
                        accentColourDark = "Yellow";
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        /// <summary>
        /// Primary colours are read first, then accents. The two readers are independent and only
        /// fill their own fields.
        /// </summary>
        private void ReadColourFiles()
        {
            ReadWLPrimaryColourFile();
            ReadWLAccentColourFile();
        }
        /// <summary>
        /// Same marker-and-next-line format as the accent file, with "Light Primary Colour:" and
        /// "Dark Primary Colour:" markers and the same defaults.
        /// </summary>
        private void ReadWLPrimaryColourFile()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "WLPrimaryColour.txt";
                if (File.Exists(fileName))
                {
                    string[] lines = System.IO.File.ReadAllLines(fileName);
                    bool lineBeforeLightTheme = false;
                    bool lineBeforeDarkTheme = false;
                    foreach (var line in lines)
                    {
                        if (line.Equals("Light Primary Colour:"))
                        {
                            lineBeforeLightTheme = true;
                        }
                        else if (line.Equals("Dark Primary Colour:"))
                        {
                            lineBeforeDarkTheme = true;
                        }
                        else if (!line.StartsWith("//"))
                        {
                            if (lineBeforeLightTheme)
                            {
                                primaryColourLight = line;
                                lineBeforeLightTheme = false;
                            }
                            else if (lineBeforeDarkTheme)
                            {
                                primaryColourDark = line;
                                break;
                            }
                        }
                    }

                    if (primaryColourLight.Equals(""))
                    {
                        primaryColourLight = "Purple";
                    }

                    if (primaryColourDark.Equals(""))
                    {
                        primaryColourDark = "Yellow";
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Event wrapper around FullRefresh so that exceptions from the handler are logged instead
        /// of escaping to the caller.
        /// </summary>
        private void Main_VM_FullRefresh(object sender, EventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                FullRefresh();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Clears all four logging level flags on the model; the level setters can then mark
        /// exactly one.
        /// </summary>
        private void ClearLoggingFlags()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.LoggingAll = false;
                MAM_M.LoggingDebug = false;
                MAM_M.LoggingError = false;
                MAM_M.LoggingOff = false;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Each read of a command property returns a new RelayCommand bound to the matching action;
        /// the language commands just set the code and apply it.
        /// </summary>
        public ICommand SetLanguageEnCommand
        {
            get { return new RelayCommand(SetLanguageEnAction); }
        }

        public void SetLanguageEnAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.SelectedLanguage = "en";
                UpdateLanguage();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        public ICommand SetLanguageChCommand
        {
            get { return new RelayCommand(SetLanguageChAction); }
        }

        public void SetLanguageChAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.SelectedLanguage = "ch";
                UpdateLanguage();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }


        public ICommand SetLoggingAllCommand
        {
            get { return new RelayCommand(SetLoggingAllAction); }
        }

        public ICommand SetLoggingDebugCommand
        {
            get { return new RelayCommand(SetLoggingDebugAction); }
        }

        public ICommand SetLoggingErrorCommand
        {
            get { return new RelayCommand(SetLoggingErrorAction); }
        }

        public ICommand SetLoggingOffCommand
        {
            get { return new RelayCommand(SetLoggingOffAction); }
        }

        public ICommand OpenLogFileCommand
        {
            get { return new RelayCommand(OpenLogFileAction); }
        }

        /// <summary>
        /// Opens the log file's folder and then the file itself through the shell, or logs the
        /// expected path when the file is missing.
        /// </summary>
        public void OpenLogFileAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                FileInfo logfileName = Elviria.Resources.Logger.GetLogFileName();
                if (File.Exists(logfileName.FullName))
                {
                    // UseShellExecute lets the OS pick the handler: Explorer for the directory and
                    // the associated viewer for the file.
                    Process.Start(new ProcessStartInfo(logfileName.Directory.FullName) { UseShellExecute = true });
                    Process.Start(new ProcessStartInfo(logfileName.FullName) { UseShellExecute = true });
                }
                else
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("LOG10", "Log file not found: ", null) + logfileName.FullName);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// The event string is the master order number; GetSubOrdersTableData converts it with
        /// Convert.ToInt32, so a non-numeric value throws and is logged here.
        /// </summary>
        private void Main_VM_MasterOrderSelected(object sender, SingleStringEventArgs args)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                GetSubOrdersTableData(args.str);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Reloads only the master orders table. The allocation table and the Refresh timeout are
        /// not touched.
        /// </summary>
        private void Main_VM_RefreshMasterOrdersTable(object sender, EventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                GetMasterOrdersTableData();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Counts the rows with AnyChange, asks for confirmation and, on Yes, starts
        /// ApplyAllocationChanges with the market check on; with no changes it only shows an
        /// informational dialog.
        /// </summary>
        private async void Main_VM_ApplyAllocationChanges(object sender, EventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                bool disableAccount = false;

                // Check if there is any change. 
                int changes = 0;
                // Cleared before a new run so a completion flag left over from an earlier run
                // cannot finalise the next progress dialog on its first tick.
                ProgressComplete = false;
                foreach (var allocationData in MAM_M.Main_UserControl.Main_VM.Main_M.AllocationData)
                {
                    if (allocationData.AnyChange)
                    {
                        // Becomes true if any changed row is disabled, which adds the
                        // open-positions warning line to the confirmation text.
                        disableAccount |= !allocationData.Enabled;
                        changes++;
                    }
                }

                if (changes > 0)
                {
                    var dialog = new Dialog_YesNo_UserControl();

                    // For three changed rows, one of them disabled, the message is the
                    // open-positions warning, a newline, then "Are you sure you want to send 3
                    // account update(s)?".
                    dialog.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = (disableAccount ? TranslateMe.TM.Tr("OPE4", "Open positions for disabled clients will be closed.", null) + Environment.NewLine : string.Empty) + TranslateWithValue("ARE2", "Are you sure you want to send {0} account update(s)?", changes.ToString());
                    dialog.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TranslateMe.TM.Tr("APP3", "Apply account updates?", null);

                    await DialogHost.Show(dialog, "MainDialogHost");

                    // This happens when the user explicitly says yes to proceed at the confirmation.
                    if (dialog.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.YesOKClicked)
                    {
                        // CheckMarket is written as QMS 1, so the server checks the market first;
                        // the NoCheck resend happens only from ContinueOnMarketFail.
                        ApplyAllocationChanges(QueryMarketOption.CheckMarket);
                    }
                }
                else
                {
                    await DialogHost.Show(new Dialog_Ok_UserControl()
                    {
                        Dialog_TitleMessage_ViewModel = { Dialog_TitleMessage = {
                            Message = TranslateMe.TM.Tr("NO8", "No account updates to send.", null),
                            Title = TranslateMe.TM.Tr("NO5", "No Updates", null),
                             } }
                    }, "MainDialogHost");
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        private void Main_VM_RefreshAllocationTable(object sender, EventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                GetAllocationTableData();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        /// <summary>
        /// Copies the login form's values into the model, fixes the MT version for this session,
        /// starts the login timeout and begins connecting.
        /// </summary>
        private void Login_VM_TryLogin(object sender, LoginEventArgs args)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.Login_UserControl.Login_VM.Login_M.LoggingIn = true;
                MAM_M.LoginInt = args.Login;
                MAM_M.Password = args.Password;
                MAM_M.SelectedMTVersion = args.MTVersion;
                // Chained assignment: isMT5 and the main model's IsMT5 both receive the result of
                // comparing the selected version with MTVersion_MT5.
                this.isMT5 = MAM_M.Main_UserControl.Main_VM.Main_M.IsMT5 = MAM_M.SelectedMTVersion.Equals(MTVersion_MT5);
                MAM_M.ServerIPAddress = args.IPAddress;
                MAM_M.ServerPort = args.Port;
                MAM_M.ServerName = args.Server;
                MAM_M.UseManagerProtocol = args.UseManagerProtocol;
                // The timer starts before ConnectToMT, whose failure paths stop it again through
                // ErrorBeforeLoginTimeout.
                LoginTimeoutTimer.Start();
                ConnectToMT();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        #region  Managing the timeout of the Login attempt

        /// <summary>
        /// Reached only if no response or error stopped the timer first; it clears the busy state
        /// on the login screen and logs the timeout.
        /// </summary>
        private void LoginTimeoutTimer_Tick(object sender, EventArgs e)
        {
            MAM_M.Login_UserControl.Login_VM.Login_M.LoggingIn = false;
            MAM_M.LogError(TranslateMe.TM.Tr("LOG15", "Login attempt timed out.", null));
            CancelLoginTimeoutTimer();
        }
        private void CancelLoginTimeoutTimer()
        {
            LoginTimeoutTimer.Stop();
        }
        /// <summary>
        /// Common failure reset for login: clears the login screen's busy flag and stops the
        /// timeout timer so it cannot also report a timeout later.
        /// </summary>
        private void ErrorBeforeLoginTimeout()
        {
            MAM_M.Login_UserControl.Login_VM.Login_M.LoggingIn = false;
            CancelLoginTimeoutTimer();
        }
        #endregion 

        #region Managing the timeout of the Refresh attempt

        /// <summary>
        /// Reached only if the last master orders block or an error did not stop the timer first;
        /// it re-enables Refresh but leaves the Updating flags unchanged.
        /// </summary>
        private void RefreshTimeoutTimer_Tick(object sender, EventArgs e)
        {
            MAM_M.Main_UserControl.Main_VM.Main_M.RefreshIsEnabled = true;
            MAM_M.LogError(TranslateMe.TM.Tr("REF3", "Refresh timed out.", null));
            CancelRefreshTimeoutTimer();
        }

        private void CancelRefreshTimeoutTimer()
        {
            RefreshTimeoutTimer.Stop();
        }

        /// <summary>
        /// Failure reset for refresh: re-enables Refresh, clears both table Updating flags and
        /// stops the timeout timer.
        /// </summary>
        private void ErrorBeforeRefreshTimeout()
        {
            MAM_M.Main_UserControl.Main_VM.Main_M.RefreshIsEnabled = true;
            MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsUpdating = false;
            MAM_M.Main_UserControl.Main_VM.Main_M.OrdersUpdating = false;
            CancelRefreshTimeoutTimer();
        }
        #endregion

        /// <summary>
        /// Order matters: the login view is prepared, the local translation file is added, a
        /// language is chosen from the loaded list, and only then is the login control shown.
        /// </summary>
        public void SetupOnFirstRun()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.Login_UserControl.Login_VM.SetupOnFirstRun();
                TMLanguagesLoader.Instance.AddFile(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\local.tm.json");
                SelectFirstLanguage();
                MAM_M.SelectedControl = MAM_M.Login_UserControl;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Prefers the saved default language when it is in the list, otherwise the first entry.
        /// With an empty list the current selection is kept, and UpdateLanguage still saves and
        /// applies it.
        /// </summary>
        public void SelectFirstLanguage()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (MAM_M.Languages.Count > 0)
                {
                    if (MAM_M.Languages.Contains(Settings.Default.DefaultLanguage))
                    {
                        MAM_M.SelectedLanguage = Settings.Default.DefaultLanguage;
                    }
                    else
                    {
                        MAM_M.SelectedLanguage = MAM_M.Languages[0];
                    }
                }
                UpdateLanguage();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }


        /// <summary>
        /// Saves the selected language as the new default and makes it the translator's current
        /// language, which is what callers rely on after changing SelectedLanguage.
        /// </summary>
        public void UpdateLanguage()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                Settings.Default.DefaultLanguage = MAM_M.SelectedLanguage;
                Settings.Default.Save();
                TM.Instance.CurrentLanguage = MAM_M.SelectedLanguage;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        public ICommand OpenSettingsFolderCommand
        {
            get { return new RelayCommand(OpenSettingsFolderAction); }
        }
        /// <summary>
        /// Opens the same common application data folder that FindSettingsFile points Settings.xml
        /// into, and does nothing when the folder does not exist.
        /// </summary>
        public void OpenSettingsFolderAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string settingsFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Multiple Allocation Manager");
                if (Directory.Exists(settingsFolder))
                {
                    Process.Start(new ProcessStartInfo(settingsFolder) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        public ICommand RefreshCommand
        {
            get { return new RelayCommand(RefreshAction); }
        }
        public void RefreshAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                FullRefresh();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Starts the refresh timeout, disables Refresh, asks for master data, then queues the
        /// allocation and master orders requests. Refresh is re-enabled by CheckAllComplete, by a
        /// timeout or by an error path.
        /// </summary>
        private void FullRefresh()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                RefreshTimeoutTimer.Start();
                MAM_M.Main_UserControl.Main_VM.Main_M.RefreshIsEnabled = false;
                // Send handles the reply before it returns on the manager protocol paths, so the
                // master data fields are already updated when GetTableData queues its delayed
                // requests.
                Send(BuildMasterDataRequest());
                GetTableData();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        public ICommand ChangeAccentCommand
        {
            get { return new RelayCommand(ChangeAccentAction); }
        }
        /// <summary>
        /// Each call applies the next of nineteen MaterialDesign primary swatches, from theme 0
        /// "Yellow" to theme 18 "Brown", and then advances the index.
        /// </summary>
        public void ChangeAccentAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (theme == 0)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Yellow");
                }
                else if (theme == 1)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Amber");
                }
                else if (theme == 2)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("DeepOrange");
                }
                else if (theme == 3)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("LightBlue");
                }
                else if (theme == 4)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Teal");
                }
                else if (theme == 5)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Cyan");
                }
                else if (theme == 6)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Pink");
                }
                else if (theme == 7)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Green");
                }
                else if (theme == 8)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("DeepPurple");
                }
                else if (theme == 9)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Indigo");
                }
                else if (theme == 10)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("LightGreen");
                }
                else if (theme == 11)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Blue");
                }
                else if (theme == 12)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Lime");
                }
                else if (theme == 13)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Red");
                }
                else if (theme == 14)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Orange");
                }
                else if (theme == 15)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Purple");
                }
                else if (theme == 16)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("BlueGrey");
                }
                else if (theme == 17)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Grey");
                }
                else if (theme == 18)
                {
                    new MaterialDesignThemes.Wpf.PaletteHelper().ReplacePrimaryColor("Brown");
                }

                // Wraps after index 18, so the nineteenth call applies Brown and the next one
                // starts again with Yellow.
                theme++;
                if (theme == 19)
                {
                    theme = 0;
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        public ICommand LogOutCommand
        {
            get { return new RelayCommand(LogOutAction); }
        }
        /// <summary>
        /// Clears the grids' sorting and returns to the login control; it does not disconnect the
        /// MT managers. HandleMTError also calls it when a network error arrives while logged in.
        /// </summary>
        public void LogOutAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.Main_UserControl.ClearDataGridSorting();
                MAM_M.IsLoggedIn = false;
                MAM_M.SelectedControl = MAM_M.Login_UserControl;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        public ICommand ToggleColourCommand
        {
            get { return new RelayCommand(ToggleColourAction); }
        }

        /// <summary>
        /// Maps a Material colour name, trimmed and case-insensitive, to a brush and also returns a
        /// matching foreground brush. Primary entries use the 500 shade and accent entries the
        /// accent shade of the same hue.
        /// </summary>
        private SolidColorBrush TranslateColour(string colour, out SolidColorBrush foregroundBrush, bool primary = true)
        {
            Color colourPicked = Color.FromRgb(12, 12, 12);
            bool white = true;

            switch (colour.ToLower().Trim())
            {

                case "red":
                    colourPicked = primary ? Color.FromRgb(244, 67, 54) : Color.FromRgb(213, 0, 0);
                    break;
                case "pink":
                    colourPicked = primary ? Color.FromRgb(233, 30, 99) : Color.FromRgb(197, 17, 98);
                    break;
                case "deeporange":
                    colourPicked = primary ? Color.FromRgb(255, 87, 34) : Color.FromRgb(221, 44, 0);
                    break;
                case "orange":
                    colourPicked = primary ? Color.FromRgb(255, 152, 0) : Color.FromRgb(255, 109, 0);
                    white = false;
                    break;
                case "amber":
                    colourPicked = primary ? Color.FromRgb(255, 193, 7) : Color.FromRgb(255, 171, 0);
                    white = false;
                    break;
                case "yellow":
                    colourPicked = primary ? Color.FromRgb(255, 235, 59) : Color.FromRgb(255, 214, 0);
                    white = false;
                    break;
                case "lime":
                    colourPicked = primary ? Color.FromRgb(205, 220, 57) : Color.FromRgb(174, 234, 0);
                    white = false;
                    break;
                case "lightgreen":
                    colourPicked = primary ? Color.FromRgb(139, 195, 74) : Color.FromRgb(100, 221, 23);
                    white = false;
                    break;
                case "green":
                    colourPicked = primary ? Color.FromRgb(76, 175, 80) : Color.FromRgb(0, 200, 83);
                    white = false;
                    break;
                case "teal":
                    colourPicked = primary ? Color.FromRgb(0, 150, 136) : Color.FromRgb(0, 191, 165);
                    break;
                case "cyan":
                    colourPicked = primary ? Color.FromRgb(0, 188, 212) : Color.FromRgb(0, 184, 212);
                    white = false;
                    break;
                case "blue":
                    colourPicked = primary ? Color.FromRgb(33, 150, 243) : Color.FromRgb(41, 98, 255);
                    break;
                case "lightblue":
                    colourPicked = primary ? Color.FromRgb(3, 169, 244) : Color.FromRgb(0, 145, 234);
                    white = false;
                    break;
                case "indigo":
                    colourPicked = primary ? Color.FromRgb(63, 81, 181) : Color.FromRgb(48, 79, 254);
                    break;
                case "deeppurple":
                    colourPicked = primary ? Color.FromRgb(103, 58, 183) : Color.FromRgb(98, 0, 234);
                    break;
                case "purple":
                    colourPicked = primary ? Color.FromRgb(156, 39, 176) : Color.FromRgb(170, 0, 255);
                    break;
                case "bluegrey":
                    colourPicked = primary ? Color.FromRgb(96, 125, 139) : Color.FromRgb(96, 125, 139);
                    break;
                case "grey":
                    colourPicked = primary ? Color.FromRgb(158, 158, 158) : Color.FromRgb(158, 158, 158);
                    white = false;
                    break;
                case "brown":
                    colourPicked = primary ? Color.FromRgb(121, 85, 72) : Color.FromRgb(121, 85, 72);
                    break;
                // Unknown or empty names fall here: primary gives purple with white text, and
                // accent gives (255, 214, 0) with black text, because white is set to the value of
                // primary.
                default:
                    colourPicked = primary ? Color.FromRgb(156, 39, 176) : Color.FromRgb(255, 214, 0);
                    white = primary;
                    break;
            }
            // Foreground is white or black at alpha 220, chosen per hue so the text contrasts with
            // light swatches such as yellow, amber or lime.
            Color white_black = white ? Color.FromArgb(220, 255, 255, 255) : Color.FromArgb(220, 0, 0, 0);
            
            foregroundBrush = new SolidColorBrush(white_black);
            return new SolidColorBrush(colourPicked);
        }

        /// <summary>
        /// Flips between light and dark theme, saves the choice, switches the MaterialDesign base
        /// theme and swaps the application brushes to the colours read from the WL files.
        /// </summary>
        public void ToggleColourAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");

            SolidColorBrush secondaryAccentForegroundBrush = new SolidColorBrush(Color.FromArgb(220, 0, 0, 0));
            SolidColorBrush primaryHueMidForegroundBrush = new SolidColorBrush(Color.FromArgb(220, 255, 255, 255));

            try
            {
                using (new WaitCursor())
                {
                    
                    MAM_M.IsLightTheme = !MAM_M.IsLightTheme;
                    MAM_M.Main_UserControl.Main_VM.Main_M.IsLightTheme = MAM_M.IsLightTheme;
                    MAM_M.Login_UserControl.Login_VM.Login_M.IsLightTheme = MAM_M.IsLightTheme;
                    Settings.Default.IsLightTheme = MAM_M.IsLightTheme;
                    Settings.Default.Save();

                    // SetLightDark takes "is dark", hence the negation of IsLightTheme.
                    new MaterialDesignThemes.Wpf.PaletteHelper().SetLightDark(!MAM_M.IsLightTheme);

                    if (MAM_M.IsLightTheme)
                    {
                        // The accent brush uses the accent table (primary false) and the primary
                        // brush uses the primary table; both foreground brushes come back through
                        // the out parameters and are stored after the branch.
                        Application.Current.Resources["SecondaryAccentBrush"] = TranslateColour(accentColourLight, out secondaryAccentForegroundBrush, false);
                        Application.Current.Resources["PrimaryHueMidBrush"] = TranslateColour(primaryColourLight, out primaryHueMidForegroundBrush);
                        Application.Current.Resources["Button_Green"] = Application.Current.Resources["Button_Green_Light"];
                        Application.Current.Resources["Button_Red"] = Application.Current.Resources["Button_Red_Light"];
                    }
                    else // dark theme
                    {
                        Application.Current.Resources["SecondaryAccentBrush"] = TranslateColour(accentColourDark, out secondaryAccentForegroundBrush, false);
                        Application.Current.Resources["PrimaryHueMidBrush"] = TranslateColour(primaryColourDark, out primaryHueMidForegroundBrush);
                        Application.Current.Resources["Button_Green"] = Application.Current.Resources["Button_Green_Dark"];
                        Application.Current.Resources["Button_Red"] = Application.Current.Resources["Button_Red_Dark"];
                    }
                    Application.Current.Resources["PrimaryHueMidForegroundBrush"] = primaryHueMidForegroundBrush;
                    Application.Current.Resources["SecondaryAccentForegroundBrush"] = secondaryAccentForegroundBrush;
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        public ICommand ExitCommand
        {
            get { return new RelayCommand(ExitAction); }
        }
        /// <summary>
        /// Shuts the WPF application down with exit code 0.
        /// </summary>
        public void ExitAction(Object obj)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                App.Current.Shutdown(0);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the manager login and password from connectionInfoMT4.dat or connectionInfoMT5.dat
        /// next to the executable, according to the selected version, and stores them in the model.
        /// Any failure logs, resets the login state and returns false.
        /// </summary>
        private bool LoadManagerLoginDetailsFromSettings()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            
            try
            {
                string connectionDetailsFile = "";
                if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4))
                {
                    connectionDetailsFile = "connectionInfoMT4.dat";
                }
                else
                {
                    connectionDetailsFile = "connectionInfoMT5.dat";
                }
                
                int login = 0;
                string pwd = "";
                // ReadLoginAndPassword fills login and pwd through ref and reports success; on
                // false the model keeps its earlier manager credentials.
                if(MAMInfoHash.MAMInfoHasher.ReadLoginAndPassword(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectionDetailsFile), ref login, ref pwd))
                {
                    MAM_M.ManagerLoginName = login.ToString();
                    MAM_M.ManagerPassword = pwd;
                    return true;
                }
                else
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("FAI3", "Failed to retrieve Master login information from", null) + " " + connectionDetailsFile );
                    ErrorBeforeLoginTimeout();
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
            return false;
        }



        /// <summary>
        /// Like LoadManagerLoginDetailsFromSettings, but takes the file name from the
        /// ConnectionDetailsFile attribute of /Settings/Protocol, falling back to
        /// connectionInfo.dat, and does not reset the login state on failure.
        /// </summary>
        private bool LoadManagerLoginDetails()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string connectionDetailsFile = "connectionInfo.dat";
                var node = MAM_M.SettingsXML.SelectSingleNode("/Settings/Protocol/@ConnectionDetailsFile");
                if (node != null)
                {
                    connectionDetailsFile = node.Value;
                }

                int login = 0;
                string pwd = "";
                if(MAMInfoHash.MAMInfoHasher.ReadLoginAndPassword(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectionDetailsFile), ref login, ref pwd))
                {
                    MAM_M.ManagerLoginName = login.ToString();
                    MAM_M.ManagerPassword = pwd;
                    return true;
                }
                else
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("FAI4", "Failed to retrieve Master login information from connectionInfo.dat.", null));
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when /Settings/Protocol has a Value attribute equal to "manager",
        /// ignoring case; a missing node or an exception gives false.
        /// </summary>
        private bool CheckUsingManagerPlugin()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {

                var node = MAM_M.SettingsXML.SelectSingleNode("/Settings/Protocol/@Value");

                if (node == null)
                {
                    return false;
                }
                return (node.Value.ToLower() == "manager");
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }


        /// <summary>
        /// Sets MAM_M.SettingsFile. The last assignment always points it at Settings.xml under the
        /// common application data folder in "Multiple Allocation Manager", whatever the executable
        /// folder holds.
        /// </summary>
        public void FindSettingsFile()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string settingsFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
                if (File.Exists(settingsFile))
                {
                    MAM_M.SettingsFile = settingsFile;
                }
                else
                {
                    MAM_M.SettingsFile = "";
                }
                MAM_M.SettingsFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Multiple Allocation Manager", "Settings.xml");
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Loads an existing settings file and adds any missing defaults; otherwise creates a new
        /// file, logging the path only if creation fails.
        /// </summary>
        private void LoadXml()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (File.Exists(MAM_M.SettingsFile))
                {
                    MAM_M.SettingsXML = new XmlDocument();
                    MAM_M.SettingsXML.Load(MAM_M.SettingsFile);
                    EnsureDefaultSettings();
                }
                else if (!CreateSettingsFile(MAM_M.SettingsFile))
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SET2", "Settings XML file not found: ", null) + MAM_M.SettingsFile);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }


        /// <summary>
        /// Builds a new document with an XML declaration, a Settings root and an empty logon data
        /// manager section, writes it, then adds two default settings, each of which saves the file
        /// again.
        /// </summary>
        private bool CreateSettingsFile(string fileName)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (fileName == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("FIL1", "Filename is NULL", null));
                    return false;
                }

                MAM_M.SettingsXML = new XmlDocument();
                XmlDeclaration xmldecl = MAM_M.SettingsXML.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlElement root = MAM_M.SettingsXML.CreateElement("Settings");
                MAM_M.SettingsXML.InsertBefore(xmldecl, MAM_M.SettingsXML.DocumentElement);
                MAM_M.SettingsXML.AppendChild(root);

                // Create a section for the logon manager
                XmlElement newElement = MAM_M.SettingsXML.CreateElement("MultiMAMConfigurationTool.LogonDataManager");
                if (MAM_M.SettingsXML.DocumentElement != null)
                {
                    MAM_M.SettingsXML.DocumentElement.PrependChild(newElement);
                }

                // Creates the folder chain first, so the first save works on a fresh machine where
                // the common application data subfolder does not exist yet.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
                MAM_M.SettingsXML.Save(fileName);

                // The section name matches the element created above, so the default user name is
                // appended to it; GUI does not exist yet and is appended to the root by
                // AddNewSetting.
                bool ans2 = AddNewSetting("MultiMAMConfigurationTool.LogonDataManager", "DefaultUserName", "1000", true);
                bool ans4 = AddNewSetting("GUI", "IncludeHeaderVisible", "Yes", true);

                // Non-short-circuit &: both settings are always attempted and the result is true
                // only if both succeeded.
                return ans2 & ans4;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }





        /// <summary>
        /// Appends &lt;setting Value="value"/&gt; under the first descendant element named section,
        /// creating the section under the root if none exists. It does not check for an existing
        /// setting, so calling it twice leaves two elements.
        /// </summary>
        public bool AddNewSetting(string section, string setting, string value, bool saveToDisk)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (section == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SEC1", "Section is NULL", null));
                    return false;
                }
                if (setting == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SET5", "Setting is NULL", null));
                    return false;
                }
                if (value == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("VAL1", "Value is NULL", null));
                    return false;
                }

                bool success = true;

                if (MAM_M.SettingsXML != null)
                {
                    XmlElement settingsXMLroot = MAM_M.SettingsXML.DocumentElement;
                    if (settingsXMLroot != null)
                    {
                        // The section is looked up anywhere in the tree but created only as a
                        // direct child of the root.
                        XmlNode sectionNode = settingsXMLroot.SelectSingleNode("descendant::" + section) ?? settingsXMLroot.AppendChild(MAM_M.SettingsXML.CreateElement(section));
                        if (sectionNode != null)
                        {
                            XmlElement newElement = MAM_M.SettingsXML.CreateElement(setting);

                            XmlAttribute newAttribute = MAM_M.SettingsXML.CreateAttribute("Value");
                            newAttribute.Value = value;
                            newElement.Attributes.SetNamedItem(newAttribute);
                            sectionNode.AppendChild(newElement);
                            if (saveToDisk)
                            {
                                MAM_M.SettingsXML.Save(MAM_M.SettingsFile);
                            }
                        }
                        else
                        {
                            success = false;
                        }
                    }
                    else
                    {
                        MAM_M.LogError(TranslateMe.TM.Tr("SET3", "Settings XML root is NULL", null));
                    }
                }
                else
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SET4", "Settings XML is NULL", null));
                }
                // Only a null section node makes success false; a missing document or root is
                // logged yet still returns true.
                return success;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Run after loading an existing file so that files created before a setting existed gain
        /// it; the method returns false and changes nothing if it is already there.
        /// </summary>
        private void EnsureDefaultSettings()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                AddNewSettingIfNotExist("GUI", "IncludeHeaderVisible", "Yes", true);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Same as AddNewSetting, but returns false without changing anything when
        /// root/section/setting already exists.
        /// </summary>
        public bool AddNewSettingIfNotExist(string section, string setting, string value, bool saveToDisk)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (section == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SEC1", "Section is NULL", null));
                    return false;
                }
                if (setting == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SET5", "Setting is NULL", null));
                    return false;
                }
                if (value == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("VAL1", "Value is NULL", null));
                    return false;
                }

                bool success = true;

                if (MAM_M.SettingsXML != null)
                {
                    // The existence test uses the direct path section/setting under the root,
                    // while the insert below looks the section up as any descendant, so a section
                    // nested deeper is not detected here.
                    if (MAM_M.SettingsXML.DocumentElement.SelectSingleNode(string.Format("{0}/{1}", section, setting)) != null)
                    {
                        return false;
                    }
                    XmlElement settingsXMLroot = MAM_M.SettingsXML.DocumentElement;
                    if (settingsXMLroot != null)
                    {
                        XmlNode sectionNode = settingsXMLroot.SelectSingleNode("descendant::" + section) ?? settingsXMLroot.AppendChild(MAM_M.SettingsXML.CreateElement(section));
                        if (sectionNode != null)
                        {
                            XmlElement newElement = MAM_M.SettingsXML.CreateElement(setting);
                            XmlAttribute newAttribute = MAM_M.SettingsXML.CreateAttribute("Value");
                            newAttribute.Value = value;
                            newElement.Attributes.SetNamedItem(newAttribute);
                            sectionNode.AppendChild(newElement);
                            if (saveToDisk)
                            {
                                MAM_M.SettingsXML.Save(MAM_M.SettingsFile);
                            }
                        }
                        else
                        {
                            success = false;
                        }
                    }
                    else
                    {
                        MAM_M.LogError(TranslateMe.TM.Tr("SET3", "Settings XML root is NULL", null));
                    }
                }
                else
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SET4", "Settings XML is NULL", null));
                }
                return success;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// Produces, for master login 12345:
        /// &lt;St&gt;&lt;Ver&gt;2&lt;/Ver&gt;&lt;Cmd&gt;GET_MORDERS_REQ&lt;/Cmd&gt;&lt;Own&gt;LogonDataManager&lt;/Own&gt;&lt;UID&gt;…&lt;/UID&gt;&lt;MLog&gt;12345&lt;/MLog&gt;&lt;/St&gt;.
        /// </summary>
        private string BuildGetMasterOrdersRequest()
        {
            StringBuilder messageToSend = new StringBuilder();
            messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_MORDERS_REQ"));
            messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt.ToString(), "MLog"));
            messageToSend.Append(CommonMessageTrailer());

            return messageToSend.ToString();
        }

        /// <summary>
        /// Logon request carrying the account number in MLog and the password in Pwd. Values are
        /// inserted as they are, with no XML escaping.
        /// </summary>
        private string BuildLogonMessage(string username, string password)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                StringBuilder messageToSend = new StringBuilder();
                messageToSend.Append(CommonMessageHeader("LogonDataManager", "MLOGIN_REQ"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", username, "MLog"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "Pwd", password, "Pwd"));
                messageToSend.Append(CommonMessageTrailer());
                return messageToSend.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        /// <summary>
        /// Opens every request with &lt;St&gt; followed by Ver, Cmd, Own and UID;
        /// CommonMessageTrailer adds the closing &lt;/St&gt;. A null owner or command returns an
        /// empty string, which Send then rejects as blank.
        /// </summary>
        private string CommonMessageHeader(string owner, string command, string uid = null)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (owner == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS17", "Missing required information - owner parameter is null", null));
                    return "";
                }
                if (command == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS18", "Missing required information - command parameter is null", null));
                    return "";
                }

                StringBuilder messageToSend = new StringBuilder();
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>", "St"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "Ver", ProtocolVersion, "Ver"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "Cmd", command, "Cmd"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "Own", owner, "Own"));
                // A null uid gets a fresh id. GetNextMessageBlock passes the UID of the reply it
                // continues, so all blocks of one reply share it.
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "UID", uid ?? GenerateId(), "UID"));
                return messageToSend.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        /// <summary>
        /// Builds a one-off id: multiplies (b + 1) over the 16 GUID bytes, subtracts the current
        /// tick count and writes the result as lowercase hex with no padding.
        /// </summary>
        private string GenerateId()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                // Each factor is 1 to 256, so no single byte makes the product zero; the product
                // of sixteen such factors overflows a long and wraps in an unchecked context.
                var id = Guid.NewGuid().ToByteArray().Aggregate(1L, (current, b) => current * (b + 1));
                return string.Format(CultureInfo.InvariantCulture, "{0:x}", id - DateTime.Now.Ticks);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        /// <summary>
        /// Closing tag that pairs with the &lt;St&gt; written by CommonMessageHeader.
        /// </summary>
        private string CommonMessageTrailer()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                return string.Format(CultureInfo.InvariantCulture, "</{0}>", "St");
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        /// <summary>
        /// Add translations for MT5 return codes.
        /// </summary>
        /// <param name="retCode"></param>
        /// <returns></returns>
        public static string TranslateMTRetCode(MTRetCode retCode)
        {
            // Codes without a case fall back to the enum member name, which is not translated.
            switch(retCode)
            {
                case MTRetCode.MT_RET_ERR_NETWORK:
                    return TM.Tr("PLE4", "Please check connection to MetaTrader.", null);
                case MTRetCode.MT_RET_ERR_DATA:
                    return TM.Tr("NO6", "No data returned. Please check connection to MetaTrader.", null);
                case MTRetCode.MT_RET_OK_NONE:
                    return TM.Tr("PLE5", "Please check connection to MetaTrader and login details of the MAM Master.", null);
                case MTRetCode.MT_RET_AUTH_ACCOUNT_UNKNOWN:
                    return TM.Tr("PLE6", "Please check login details of the MAM Master.", null);
                case MTRetCode.MT_RET_USR_INVALID_PASSWORD:
                    return TM.Tr("PLE7", "Please check the password of the MAM Master.", null);
                case MTRetCode.MT_RET_AUTH_ACCOUNT_INVALID:
                    return TM.Tr("PLE8", "Please check login details of the MAM Manager.", null);
                default:
                    return retCode.ToString();
            }
        }
        private void HandleMTError(MTRetCode retCode, SendReason sendReason)
        {
            // If we are here because of a failure in a login attempt, just report that one. We can infere from its number that it is a password error.
            if (sendReason == SendReason.Login && retCode == MTRetCode.MT_RET_OK_NONE)
            {
                MAM_M.LogError(TranslateMTRetCode(MTRetCode.MT_RET_AUTH_ACCOUNT_UNKNOWN));
            }
            // If the connection fails while we are already logged in, just log us out.
            else if ( retCode == MTRetCode.MT_RET_ERR_NETWORK && MAM_M.IsLoggedIn)
            {
                MAM_M.LogError(TM.Tr("AN3", "An error occurred with the MetaTrader connection. You have been logged out. Please try logging in again.", null));
                LogOutAction(null);
            }
            else
            {
                MAM_M.LogError(TranslateMTRetCode(retCode));
            }

            // Both reset helpers run on every path, so whichever attempt was pending, login or
            // refresh, stops waiting for its timeout.
            ErrorBeforeLoginTimeout();
            ErrorBeforeRefreshTimeout();
        }
        /// <summary>
        /// Sends one request and handles its reply before returning on the manager paths. Blank
        /// messages are rejected, and every failure resets both the login and refresh state.
        /// </summary>
        private void Send(string message, bool disableLogging = false, SendReason sendReason = SendReason.None)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (message == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SEN1", "Send message is null.", null));
                    ErrorBeforeLoginTimeout();
                    ErrorBeforeRefreshTimeout();
                    return;
                }
                if (message == "")
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("SEN2", "Send message is blank.", null));
                    ErrorBeforeLoginTimeout();
                    ErrorBeforeRefreshTimeout();
                    return;
                }

                // Login passes disableLogging = true, so the logon message, which contains the
                // password, is written neither to the debug log here nor to the MT5 logger below.
                if (Elviria.Resources.Logger.Log.IsDebugEnabled && !disableLogging)
                {
                    Elviria.Resources.Logger.Log.Debug(message);
                }

                if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4))
                {
                    if (MAM_M.UseManagerProtocol)
                    {
                        // The MT4 manager connects and logs in again before every request, so each
                        // send can fail with a network or authentication code.
                        MTRetCode retCode = EnsureManagerLogin();
                        if (retCode == MTRetCode.MT_RET_OK)
                        {
                            // The reply comes back as the return value and is dispatched at once;
                            // a null reply is reported as a data error.
                            string responseMsg = MAM_M.MT4Manager.GenericExternalStringCommandLong(message);
                            if (responseMsg == null)
                            {
                                HandleMTError(MTRetCode.MT_RET_ERR_DATA, sendReason);
                            }
                            else
                            {
                                ProcessTaggedResponse(responseMsg);
                            }
                        }
                        else
                        {
                            HandleMTError(retCode, sendReason);
                        }
                    }
                    else
                    {
                        ConnectAndSend(message);
                    }
                }
                else
                {
                    // MT5 path: the message goes into a byte stream for CustomCommand, and the
                    // plugin's reply is read back from a second stream; both streams are disposed
                    // when the block ends.
                    MAM_M.MT5Manager.LoggerFlush();
                    if (MAM_M.UseManagerProtocol)
                    {
                        MTRetCode returnCode = MTRetCode.MT_RET_OK_NONE;
                        using CIMTByteStream pData = MAM_M.MT5Manager.CustomCreateStream();
                        using CIMTByteStream pRetData = MAM_M.MT5Manager.CustomCreateStream();
                        pData.AddStr(message);
                        if (!disableLogging)
                        {
                            MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, message);
                        }
                        returnCode = MAM_M.MT5Manager.CustomCommand(pData, pRetData);
                        if (returnCode != MTRetCode.MT_RET_OK)
                        {
                            MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, "Custom Command returned failed {0}", returnCode);
                            HandleMTError(returnCode, sendReason);
                        }
                        else
                        {
                            MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, "Custom Command returned successfully");
                            // Reads the whole reply stream; a failed read is handled like a failed
                            // command.
                            byte[] responseBytes = pRetData.Read(pRetData.Len(), out returnCode);
                            if (returnCode != MTRetCode.MT_RET_OK)
                            {
                                MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, "Custom Command failed to be read {0}", returnCode);
                                HandleMTError(returnCode, sendReason);
                            }
                            else
                            {
                                // The reply bytes are decoded as UTF-16 (Encoding.Unicode) before
                                // tag parsing.
                                ProcessTaggedResponse(Encoding.Unicode.GetString(responseBytes));
                            }
                        }
                    }
                    else
                    {
                        ConnectAndSend(message);
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Prepares the main view's labels and columns for the chosen MT version, then sends the
        /// logon request with logging off and the Login reason, so HandleMTError can word login
        /// failures.
        /// </summary>
        private void SendLogin()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (Elviria.Resources.Logger.Log.IsDebugEnabled)
                {
                    Elviria.Resources.Logger.Log.Debug(string.Format("Sending login request for account {0}", MAM_M.LoginInt));
                }

                if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4))
                {
                    SetupUIforMT4();
                    Send(BuildLogonMessage(MAM_M.LoginInt.ToString(), MAM_M.Password), true, SendReason.Login);
                }
                else
                {
                    SetupUIforMT5();
                    Send(BuildLogonMessage(MAM_M.LoginInt.ToString(), MAM_M.Password), true, SendReason.Login);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// Relabels the ORD1 text to "Order" for MT4 and shows the risk multiplier and commission
        /// columns. The language is set to "ch" and then back to the selected one after the
        /// translations are added, as after every AddTranslation call in this class.
        /// </summary>
        private void SetupUIforMT4()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("ORD1", "en", "Order", "");
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("ORD1", "ch", "订单", "");
                TranslateMe.TM.Instance.CurrentLanguage = "ch";
                TranslateMe.TM.Instance.CurrentLanguage = MAM_M.SelectedLanguage;
                MAM_M.Main_UserControl.Main_VM.Main_M.MT5Connection = false;
                MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsTable_ColumnIsVisible_RiskMultiplier = true;
                MAM_M.Main_UserControl.Main_VM.Main_M.MasterOrdersTable_ColumnIsVisible_Commission = true;
                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersTable_ColumnIsVisible_Commission = true;

            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// MT5 counterpart of SetupUIforMT4: ORD1 becomes "Position", and the risk multiplier and
        /// both commission columns are hidden.
        /// </summary>
        private void SetupUIforMT5()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("ORD1", "en", "Position", "");
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("ORD1", "ch", "仓位", "");
                TranslateMe.TM.Instance.CurrentLanguage = "ch";
                TranslateMe.TM.Instance.CurrentLanguage = MAM_M.SelectedLanguage;
                MAM_M.Main_UserControl.Main_VM.Main_M.MT5Connection = true;
                MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsTable_ColumnIsVisible_RiskMultiplier = false;
                MAM_M.Main_UserControl.Main_VM.Main_M.MasterOrdersTable_ColumnIsVisible_Commission = false;
                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersTable_ColumnIsVisible_Commission = false;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// Opens a new TCP connection for each message, sends "W" + message + "\n" as ASCII, reads
        /// until the &lt;/St&gt; closing tag or the polling gives up, then closes and dispatches
        /// the reply.
        /// </summary>
        [Obsolete("UseManagerProtocol does not seem to be loaded from project settings any more and always gets set to true, so this function is never called?", false)]
        private void ConnectAndSend(string msg)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string response = "";
                MAM_M.Client = new TcpClient();

                MAM_M.Client.Connect(MAM_M.ServerIPAddress, MAM_M.ServerPort);
                StringBuilder messageToSend = new StringBuilder("W");
                messageToSend.Append(msg);
                messageToSend.Append("\n");
                byte[] sendBytes = Encoding.ASCII.GetBytes(messageToSend.ToString().Replace("\0xFF", "\0xFF\0xFF"));
                MAM_M.Client.GetStream().Write(sendBytes, 0, sendBytes.Length);
                response = Read();
                MAM_M.Client.Close();

                // An empty reply can also mean Read gave up after its retries; only the login busy
                // flag is cleared here, not the timers.
                if (response.Length == 0)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("AS1", "A server error occurred. No result read. Do you need the Manager Protocol?", null));
                    MAM_M.Login_UserControl.Login_VM.Login_M.LoggingIn = false;
                }
                else
                {
                    ProcessTaggedResponse(response);
                }
            }
            catch (Exception ex)
            {
                MAM_M.Client?.Close();
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Cast to int and sent as QMS in UPD_ALLOC_REQ: CheckMarket (1) asks the server to check
        /// the market first, NoCheck (0) does not.
        /// </summary>
        enum QueryMarketOption
        {
            NoCheck = 0,
            CheckMarket = 1
        }

        /// <summary>
        /// Why a message is sent; HandleMTError uses it to tell a login failure apart from other
        /// failures.
        /// </summary>
        public enum SendReason
        {
            None = 0,
            Login = 1,
            AllocationUpdate = 2,
            AllocationGet = 3,
            RequestStatusGet = 4
        }

        /// <summary>
        /// Reads the Cmd tag and dispatches on it. A reply without Cmd yields "Unknown" and ends in
        /// the default branch, which logs it.
        /// </summary>
        private void ProcessTaggedResponse(string response)
        {
            string tag = GetTag(response, "Cmd", "Unknown");
            if (tag == null)
            {
                return;
            }

            ProcessResponse(tag, response);
        }

        private void ProcessResponse(string tag, string response)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            
                if (Elviria.Resources.Logger.Log.IsDebugEnabled)
                {
                    Elviria.Resources.Logger.Log.Debug(response);
                }

            try
            {
                // A wait cursor is held for every reply except MT4's UPD_ALLOC_RESP, which arrives
                // on the Task.Run thread used by ApplyAllocationChanges; using on null is allowed
                // and does nothing.
                using (isMT5 || tag != "UPD_ALLOC_RESP" ? new WaitCursor() : null)
                {
                    switch (tag)
                    {
                        case "MLOGIN_RESP":
                            if (string.IsNullOrEmpty(response))
                            {
                                MAM_M.LogError(TranslateMe.TM.Tr("LOG16", "Login response in blank.", null));
                                ErrorBeforeLoginTimeout();
                                return;
                            }

                            // A missing or non-numeric Ver leaves ver at 0, which is below
                            // ProtocolVersion 2, so the login is refused as an incompatible
                            // plugin.
                            string version = GetTag(response, "Ver", string.Empty);
                            int ver = 0;
                            int.TryParse(version, out ver);

                            if (ver < ProtocolVersion)
                            {
                                var message = TranslateMe.TM.Tr("PLU1", "Plugin version and GUI version are incompatible. Please upgrade the MAM plugin.", null);

                                DisplaySnackbarMessage(message);
                                MAM_M.LogError(message, false);
                                ErrorBeforeLoginTimeout();
                                break;
                            }

                            // A plain substring test on the whole reply; it is checked before Res,
                            // so this text wins even when Res says TRUE.
                            if (response.Contains("Invalid Password"))
                            {
                                var message = TranslateMTRetCode(MTRetCode.MT_RET_USR_INVALID_PASSWORD);
                                MAM_M.LogError(message);
                                ErrorBeforeLoginTimeout();
                                break;
                            }

                            // Case-insensitive in effect: "true", "True" and "TRUE" all count as
                            // success.
                            if (GetTag(response, "Res", string.Empty).ToUpper(CultureInfo.InvariantCulture) == "TRUE")
                            {
                                LoginSuccessful();
                                CancelLoginTimeoutTimer();
                            }
                            else
                            {
                                var retMessage = GetTag(response, "Desc", string.Empty);
                                if (string.IsNullOrEmpty(retMessage))
                                {
                                    retMessage = "Invalid User/Password";
                                }
                                // The server's Desc text, or "Invalid User/Password", is turned
                                // into a translation key by Utils.GetLabel and shown in its
                                // translated form.
                                DisplaySnackbarMessage(TranslateMe.TM.Tr(Utils.GetLabel(retMessage), retMessage, null));
                            }
                            // Runs after success too; by then the main control is showing, so
                            // clearing the login busy flag and stopping the timer again is
                            // harmless.
                            ErrorBeforeLoginTimeout();
                            break;
                        // Fills the master summary and sets exactly one RuleIs flag for a known
                        // allocation rule. An unknown rule leaves all flags false and the lot
                        // factor column hidden.
                        case "GET_MDATA_RESP":
                            MAM_M.Main_UserControl.Main_VM.Main_M.Login = GetTag(response, "MLog", string.Empty);
                            MAM_M.Main_UserControl.Main_VM.Main_M.UserName = GetTag(response, "UN", string.Empty);
                            MAM_M.Main_UserControl.Main_VM.Main_M.DepositCurrency = GetTag(response, "DepC", string.Empty);
                            MAM_M.Main_UserControl.Main_VM.Main_M.ClientGroup = GetTag(response, "CGrp", string.Empty);
                            MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule = GetTag(response, "ARul", string.Empty);
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsLOT = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsEQUITY = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsBALANCE = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsEVEN = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_EQUITY = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_BALANCE = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_EVEN = false;
                            MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsTable_ColumnIsVisible_LotFactor = false;
                            if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("LOT"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsTable_ColumnIsVisible_LotFactor = true;
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsLOT = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("EQUITY"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsEQUITY = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("BALANCE"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsBALANCE = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("EVEN"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsEVEN = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("CASH_EQUITY"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_EQUITY = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("CASH_BALANCE"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_BALANCE = true;
                            }
                            else if (MAM_M.Main_UserControl.Main_VM.Main_M.AllocationRule.Equals("CASH_EVEN"))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.RuleIsCASH_EVEN = true;
                            }
                            // MBal is parsed with the invariant culture and shown with thousands
                            // separators, e.g. "12345.6" becomes "12,345.60"; an empty or bad
                            // value throws, and the outer catch logs it.
                            MAM_M.Main_UserControl.Main_VM.Main_M.MasterBalance = Convert.ToDecimal(GetTag(response, "MBal", string.Empty), CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture);
                            decimal mActBal = 0.0M;
                            // Read in the invariant culture, like MBal.
                            if (decimal.TryParse(GetTag(response, "MActBal", string.Empty), NumberStyles.Number, CultureInfo.InvariantCulture, out mActBal))
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.ActiveBalance = mActBal.ToString("#,##0.00", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.ActiveBalance = "";
                            }
                            break;
                        // Block protocol: UID ties the blocks of one reply together, BLK counts
                        // from 1 and TOTBLK gives the total. Block 1 resets the client counters
                        // and the table, and the last block finalises it.
                        case "GET_ALLOC_RESP":

                            var uid = GetTag(response, "UID", string.Empty);
                            if (string.IsNullOrEmpty(uid))
                            {
                                MAM_M.LogError(TranslateMe.TM.Tr("UNI1", "Unique ID is null or empty for incoming message", null));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            // A missing BLK makes int.Parse throw, which the outer catch logs;
                            // only an explicit 0 reaches the check below.
                            var current = int.Parse(GetTag(response, "BLK", string.Empty), CultureInfo.InvariantCulture);
                            if (current == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("CUR1", "Current block for incoming message with Unique ID {0} is 0.", uid));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            var total = int.Parse(GetTag(response, "TOTBLK", string.Empty), CultureInfo.InvariantCulture);
                            if (total == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("TOT4", "Total blocks for message with Unique ID {0} is 0.", uid));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            if (current == 1)
                            {
                                //Initialise stuff if this is the first request.
                                MAM_M.SumOfSubAccountBalances = 0;
                                MAM_M.InactiveClientCount = 0;
                                MAM_M.ActiveClientCount = 0;
                                MAM_M.Main_UserControl.Main_VM.Main_M.AllocationData.Clear();
                            }

                            // With TOTBLK 3, blocks 1 and 2 are parsed as non-last and their
                            // worker completion requests the next block, while block 3 is parsed
                            // as last and fills the summary fields.
                            if (total > 0 && current != total)
                            {
                                ParseAllocationDataResponse(response);
                            }
                            else
                            {
                                ParseAllocationDataResponse(response, true);
                            }
                            break;
                        case "UPD_ALLOC_RESP":
                            if (isMT5)
                            {
                                HandleUpdateAllocationResponse(response);
                            }
                            else
                            {
                               
                                // MT4 update pages are sent from a Task.Run thread, so the
                                // handler, which shows dialogs, is run synchronously on the UI
                                // dispatcher; MT5 replies are already on the UI thread.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    HandleUpdateAllocationResponse(response);
                                }, DispatcherPriority.Normal);
                            }
                            break;
                        case "GET_REQSTS_RESP":
                            HandleGetRequestStatusResponse(response);
                            break;
                        // Same block protocol as the allocation reply, plus MO naming the master
                        // order whose sub orders these are; a master not in the table is logged
                        // and the block is dropped.
                        case "GET_SORDERS_RESP":
                            //There has to be a unique ID (UID) per message - it relates sets of blocks together that belong to one message
                            uid = GetTag(response, "UID", string.Empty);
                            if (string.IsNullOrEmpty(uid))
                            {
                                MAM_M.LogError(TranslateMe.TM.Tr("UNI1", "Unique ID is null or empty for incoming message", null));
                                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersUpdating = false;
                                return;
                            }

                            //There has to be an incremental count of blocks in the message, starting at 1. As long as this is between 1 and the Total Block count, we know we are still processing message blocks
                            current = int.Parse(GetTag(response, "BLK", string.Empty), CultureInfo.InvariantCulture);
                            if (current == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("CUR1", "Current block for incoming message with Unique ID {0} is 0.", uid));
                                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersUpdating = false;
                                return;
                            }

                            //There has to be a count of total message blocks. When the incremenet count equals this, we know this is the last block of the message.
                            total = int.Parse(GetTag(response, "TOTBLK", string.Empty), CultureInfo.InvariantCulture);
                            if (total == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("TOT4", "Total blocks for message with Unique ID {0} is 0.", uid));
                                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersUpdating = false;
                                return;
                            }

                            // Find the master that this belongs to.
                            var masterOrderNum = int.Parse(GetTag(response, "MO", string.Empty), CultureInfo.InvariantCulture);
                            OrderDataItem masterOrder = FindMasterOrder(masterOrderNum);
                            if (masterOrder != null)
                            {
                                // Sub orders are cleared only on block 1, so later blocks append
                                // to the same master order.
                                if (current == 1) //Clear existing sub order data only if this is the first block
                                {
                                    masterOrder.SubOrderData.Clear();
                                }

                                if (total > 0 && current != total)
                                {
                                    ParseSubOrdersResponse(masterOrder, response);
                                }
                                else
                                {
                                    ParseSubOrdersResponse(masterOrder, response, true);
                                }
                            }
                            else
                            {
                                
                                if (isMT5)
                                {
                                    MAM_M.LogError(TranslateWithValue("MAS7", "Master Position with ID: {0} not found.", masterOrderNum.ToString() ));
                                }
                                else
                                {
                                    MAM_M.LogError(TranslateWithValue("MAS6", "Master Order with ID: {0} not found.", masterOrderNum.ToString() ));
                                }
                            }
                            break;
                        // Same block protocol for master orders; block 1 clears the table, and the
                        // last block clears OrdersUpdating and stops the refresh timeout from the
                        // worker's completion.
                        case "GET_MORDERS_RESP":
                            //There has to be a unique ID (UID) per message - it relates sets of blocks together that belong to one message
                            uid = GetTag(response, "UID", string.Empty);
                            if (string.IsNullOrEmpty(uid))
                            {
                                MAM_M.LogError(TranslateMe.TM.Tr("UNI1", "Unique ID is null or empty for incoming message", null));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            //There has to be an incremental count of blocks in the message, starting at 1. As long as this is between 1 and the Total Block count, we know we are still processing message blocks
                            current = int.Parse(GetTag(response, "BLK", string.Empty), CultureInfo.InvariantCulture);
                            if (current == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("CUR1", "Current block for incoming message with Unique ID {0} is 0.", uid));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            //There has to be a count of total message blocks. When the incremenet count equals this, we know this is the last block of the message.
                            total = int.Parse(GetTag(response, "TOTBLK", string.Empty), CultureInfo.InvariantCulture);
                            if (total == 0)
                            {
                                MAM_M.LogError(TranslateWithValue("TOT4", "Total blocks for message with Unique ID {0} is 0.", uid));
                                ErrorBeforeRefreshTimeout();
                                return;
                            }

                            if (current == 1)
                            {
                                MAM_M.Main_UserControl.Main_VM.Main_M.MasterOrderData.Clear();
                            }

                            if (total > 0 && current != total)
                            {
                                ParseMasterOrdersResponse(response);
                            }
                            else
                            {
                                ParseMasterOrdersResponse(response, true);
                            }
                            break;
                        // The server rejected the logon; the message goes through the same
                        // label-and-translate path as the failed login text.
                        case "LogonReject":
                            DisplaySnackbarMessage(TranslateMe.TM.Tr(Utils.GetLabel("Invalid Server"), "Invalid Server", null));
                            ErrorBeforeLoginTimeout();
                            break;

                        default:
                            MAM_M.LogError(TranslateMe.TM.Tr("UNK1", "Unknown response received: ", null) + tag);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// Reached when Res is false. Only a ResMsg starting with FailedClients, which this code
        /// treats as open positions on a closed market, offers a retry; any other message is shown
        /// as unknown.
        /// </summary>
        private void HandleUpdateAllocationsResponseFailure(string messageResponse)
        {
            if (messageResponse.StartsWith("FailedClients", StringComparison.OrdinalIgnoreCase))
            {
                UpdateAllocationsResponseFailureDialogue = new Dialog_YesNo_UserControl()
                {
                    Dialog_TitleMessage_ViewModel = { Dialog_TitleMessage = {
                            Message = TranslateMe.TM.Tr("SOM1", "Some of the accounts have open positions on closed market.", null) + Environment.NewLine +
                            TranslateMe.TM.Tr("WOU1", "Would you like to continue anyway?", null),
                            Title = TranslateMe.TM.Tr("PLE9", "Please confirm", null),
                        } }
                };
                // Countdown in DialogBoxesTimeoutsTimer ticks; if the user does not answer, the
                // dialog closes itself with false.
                UpdateAllocationsResponseFailureDialogue.DisplayTimeout = Timeout;
                DialogBoxesTimeoutsTimer.Start();
                // Not awaited; ContinueOnMarketFail runs when the dialog closes, whether by a
                // button or by the timeout timer.
                DialogHost.Show(UpdateAllocationsResponseFailureDialogue, "MainDialogHost", ContinueOnMarketFail);
            }
            else
            {
                HandleUnknownMessageResponse(messageResponse, false);
            }
        }

        /// <summary>
        /// Res was true. An MT4 FailedClients message is passed on as progress, AllDone marks
        /// success, and Processing supplies the tracking id that MT5 status polling sends back.
        /// </summary>
        private void HandleUpdateAllocationsResponseSuccess(string response, string messageResponse)
        {
            if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4) && messageResponse.StartsWith("FailedClients", StringComparison.OrdinalIgnoreCase))
            {
                MAM_M.AllocationUpdateProgressChecker?.ReportProgress(2, 1, 1, messageResponse);
            }
            else if (messageResponse.StartsWith("AllDone", StringComparison.OrdinalIgnoreCase))
            {
                // with progress tracking AllDone is reported through GET_REQSTS_RESP instead
                MAM_M.AllocationUpdateProgressChecker?.ReportSuccess();
            }
            else if (messageResponse.StartsWith("Processing", StringComparison.OrdinalIgnoreCase))
            {
                // ReqTrkID is taken from the full reply; BuildRequestStatusRequestString reads it
                // back from the checker for each GET_REQSTS_REQ.
                var trackingId = GetTag(response, "ReqTrkID", "");

                // set the tracking id so the request status can be asked for.
                MAM_M.AllocationUpdateProgressChecker.SetRequestTrackingID(trackingId);
            }
            else
            {
                HandleUnknownMessageResponse(response, false);
            }
        }

        /// <summary>
        /// Res must parse as a bool; anything else, including a missing tag, is treated as an
        /// unknown message without reporting progress failure.
        /// </summary>
        private void HandleUpdateAllocationResponse(string response)
        {
            string result = GetTag(response, "Res", string.Empty);
            string messageResponse = GetTag(response, "ResMsg", "");

            if (bool.TryParse(result, out var boolResult))
            {

                // check if the operation of sending a request succeeded
                if (!boolResult)
                {
                    HandleUpdateAllocationsResponseFailure(messageResponse);
                }
                else
                {
                    //check if the operation included failed logins (MT4)

                    HandleUpdateAllocationsResponseSuccess(response, messageResponse);
                }
            }
            else
            {
                HandleUnknownMessageResponse(response, false);
            }
        }

        /// <summary>
        /// Invoking an empty action at Render priority blocks until the dispatcher has processed
        /// the queued work of that priority and above, which lets pending UI updates run.
        /// </summary>
        public static void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        /// <summary>
        /// Closing handler of the market-closed dialog: false reloads the allocation table, and
        /// true resends all pending changes with QMS 0.
        /// </summary>
        private void ContinueOnMarketFail(object sender, DialogClosingEventArgs eventArgs)
        {
            try
            {
                // The parameter is cast to bool; the timeout path closes with false, so an
                // unanswered dialog discards the retry and reloads.
                if (!(bool)eventArgs.Parameter)
                {
                    GetAllocationTableData();
                }
                else
                {
                    ApplyAllocationChanges(QueryMarketOption.NoCheck);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Logs the raw reply, shows a generic snackbar and, when asked, marks the tracked update
        /// as failed so progress stops waiting.
        /// </summary>
        private void HandleUnknownMessageResponse(string response, bool reportProgressFailure)
        {
            Elviria.Resources.Logger.Log.Error($"Unknown message: {response}");
            DisplaySnackbarMessage(TranslateMe.TM.Tr("UNK2", "Unknown message received.", null));

            if (reportProgressFailure)
            {
                MAM_M.AllocationUpdateProgressChecker?.ReportFailure();
            }
        }

        /// <summary>
        /// Handles a status poll reply. A false Res with ResMsg starting with TrackingIdNotFound
        /// counts as success; a true Res goes on to read the counts and report progress.
        /// </summary>
        private void HandleGetRequestStatusResponse(string response)
        {
            string result = GetTag(response, "Res", string.Empty);

            if (bool.TryParse(result, out var boolResult))
            {

                // check if the operation of sending a request succeeded
                if (!boolResult)
                {
                    if (GetTag(response, "ResMsg", "").StartsWith("TrackingIdNotFound", StringComparison.OrdinalIgnoreCase))
                    {
                        // we consider this a success due to the limitation brought on by the async operation. 
                        MAM_M.AllocationUpdateProgressChecker?.ReportSuccess();
                        return;
                    }

                    HandleUnknownMessageResponse(response, true);
                    return;
                }
            }
            else
            {
                HandleUnknownMessageResponse(response, true);
            }

            // Missing counts default to "-1", so any of them absent fails the check below; a
            // present but non-numeric value makes int.Parse throw instead.
            int totalOrders = int.Parse(GetTag(response, "TO", "-1"), CultureInfo.InvariantCulture);
            int successfulOrders = int.Parse(GetTag(response, "SCO", "-1"), CultureInfo.InvariantCulture);
            int failedOrders = int.Parse(GetTag(response, "FO", "-1"), CultureInfo.InvariantCulture);
            string messageResponse = GetTag(response, "ResMsg", "error");

            // At least one order must exist and neither count may be negative; a zero total is
            // treated as an unknown message and fails the tracked update.
            if (messageResponse == "error" || totalOrders <= 0 || successfulOrders < 0 || failedOrders < 0)
            {
                HandleUnknownMessageResponse(response, true);
                return;
            }

            MAM_M.AllocationUpdateProgressChecker?.ReportProgress(totalOrders, successfulOrders, failedOrders, messageResponse);
        }

        /// <summary>
        /// Stores the block and its master in the worker fields and starts the sub order worker;
        /// RunWorkerAsync throws if the worker is still busy, and the catch logs that.
        /// </summary>
        private void ParseSubOrdersResponse(OrderDataItem masterOrder, string data, bool isLast = false)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS5", "Missing required information - data parameter is null", null));
                    return;
                }
                masterOrderWorker = masterOrder;
                SubOrderDataWorker = data;
                SubOrderIsLastWorker = isLast;
                GetSubOrdersWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// On the last block, clears SubOrdersUpdating and relabels the volume column from the
        /// selected master's first sub order; otherwise asks for the next block with the same UID
        /// and master login.
        /// </summary>
        private void GetSubOrdersWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (SubOrderIsLastWorker)
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersUpdating = false;

                    if (MAM_M.Main_UserControl.Main_VM.Main_M?.SelectedMasterOrderData?.SubOrderData != null )
                    {
                        if(MAM_M.Main_UserControl.Main_VM.Main_M.SelectedMasterOrderData.SubOrderData.Count > 0)
                        {
                            // A first sub order numbered "0" switches to the share percentage
                            // layout; any other number keeps the volume layout.
                            if (MAM_M.Main_UserControl.Main_VM.Main_M.SelectedMasterOrderData.SubOrderData[0].Order.Equals("0"))
                            {
                                SetupUIForZeroOrder();
                            }
                            else
                            {
                                SetupUIForNonZeroOrder();
                            }
                        }
                    }
                }
                else
                {
                    string uid = GetTag(SubOrderDataWorker, "UID", string.Empty);
                    int masterLogin = int.Parse(GetTag(SubOrderDataWorker, "MLog", string.Empty), CultureInfo.InvariantCulture);
                    GetNextMessageBlock(uid, masterLogin);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Labels VOL2 as "Volume (lots)" and shows the sub orders' Order column.
        /// </summary>
        private void SetupUIForNonZeroOrder()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("VOL2", "en", "Volume (lots)", "");
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("VOL2", "ch", "手数", "");
                TranslateMe.TM.Instance.CurrentLanguage = "ch";
                TranslateMe.TM.Instance.CurrentLanguage = MAM_M.SelectedLanguage;
                MAM_M.Main_UserControl.Main_VM.Main_M.OrderIsZero = false;
                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersTable_ColumnIsVisible_Order = true;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Labels VOL2 as "Share Percentage" and hides the sub orders' Order column, used when the
        /// first sub order's number is "0".
        /// </summary>
        private void SetupUIForZeroOrder()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("VOL2", "en", "Share Percentage", "");
                TranslateMe.TMLanguagesLoader.Instance.AddTranslation("VOL2", "ch", "占比", "");
                TranslateMe.TM.Instance.CurrentLanguage = "ch";
                TranslateMe.TM.Instance.CurrentLanguage = MAM_M.SelectedLanguage;
                MAM_M.Main_UserControl.Main_VM.Main_M.OrderIsZero = true;
                MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersTable_ColumnIsVisible_Order = false;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Runs on a worker thread: reads SOCnt and the numbered SO entries from the stored block,
        /// keeps the non-blank ones and adds them to the master's list on the UI thread.
        /// </summary>
        private void GetSubOrdersWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                int sOCnt = int.Parse(GetTag(SubOrderDataWorker, "SOCnt", string.Empty), CultureInfo.InvariantCulture);

                List<OrderDataItem> subOrderDataItems = new List<OrderDataItem>();

                // Entries are numbered from 1, so with SOCnt 3 the tokens are "SOs/SO1/" to
                // "SOs/SO3/"; a missing SOCnt makes int.Parse throw and the block is only logged.
                for (int i = 1; i <= sOCnt; i++)
                {
                    OrderDataItem subOrderItem = GetSubOrderData(SubOrderDataWorker, string.Format(CultureInfo.InvariantCulture, "{0}/{1}{2}/", "SOs", "SO", i));
                    if (masterOrderWorker != null)
                    {
                        if (subOrderItem != null)
                        {
                            if (!IsSubOrderBlank(subOrderItem))
                            {
                                subOrderDataItems.Add(subOrderItem);
                            }
                        }
                        else
                        {
                            MAM_M.LogError(TranslateMe.TM.Tr("SUB4", "Sub Order not found.", null), false);
                        }
                    }
                    else
                    {
                        MAM_M.LogError(TranslateMe.TM.Tr("MAS5", "Master Order not found.", null), false);
                    }
                }

                // Collections bound to the UI are changed on the dispatcher, at Background
                // priority, while the worker thread waits for it.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MAM_M.Main_UserControl.Main_VM.AddSubOrderDataItems(masterOrderWorker, subOrderDataItems);
                }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        /// <summary>
        /// A sub order whose number came back empty, which is GetTag's default for a missing tag,
        /// is treated as blank and skipped.
        /// </summary>
        private bool IsSubOrderBlank(OrderDataItem subOrderItem)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (subOrderItem.Order.Equals(""))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }


        /// <summary>
        /// Matches by string, so master order 1234 matches "1234" but not "01234"; returns the
        /// first match, or null.
        /// </summary>
        private OrderDataItem FindMasterOrder(int masterOrder)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                foreach (OrderDataItem orderDataItem in MAM_M.Main_UserControl.Main_VM.Main_M.MasterOrderData)
                {
                    if (orderDataItem.Order.Equals(masterOrder.ToString()))
                    {
                        return orderDataItem;
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Same header and MLog as the other requests, plus MO with the master order number whose
        /// sub orders are wanted.
        /// </summary>
        private string BuildGetSubOrdersRequest(int masterOrder)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                StringBuilder messageToSend = new StringBuilder();
                messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_SORDERS_REQ"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt.ToString(), "MLog"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MO", masterOrder, "MO"));
                messageToSend.Append(CommonMessageTrailer());

                return messageToSend.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }


        /// <summary>
        /// Stores the block and its last flag in the shared fields and starts the master orders
        /// worker; a null block also ends the refresh.
        /// </summary>
        private void ParseMasterOrdersResponse(string data, bool isLast = false)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS5", "Missing required information - data parameter is null", null));
                    ErrorBeforeRefreshTimeout();
                    return;
                }
                MasterOrderDataWorker = data;
                MasterOrderIsLastWorker = isLast;
                GetMasterOrdersWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// On the last block, marks orders as loaded, re-enables Refresh if allocations are done
        /// too, restores the volume layout and stops the refresh timeout; otherwise asks for the
        /// next block.
        /// </summary>
        private void GetMasterOrdersWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (MasterOrderIsLastWorker)
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.OrdersUpdating = false;
                    CheckAllComplete();
                    SetupUIForNonZeroOrder();
                    CancelRefreshTimeoutTimer();
                }
                else
                {
                    string uid = GetTag(MasterOrderDataWorker, "UID", string.Empty);
                    int masterLogin = int.Parse(GetTag(MasterOrderDataWorker, "MLog", string.Empty), CultureInfo.InvariantCulture);
                    GetNextMessageBlock(uid, masterLogin);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        /// <summary>
        /// Worker-thread parse of MOCnt entries "MOs/MO1/" onward; the rows are added on the UI
        /// thread in one call per block.
        /// </summary>
        private void GetMasterOrdersWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                int mOCnt = int.Parse(GetTag(MasterOrderDataWorker, "MOCnt", string.Empty), CultureInfo.InvariantCulture);

                List<OrderDataItem> orderDataItems = new List<OrderDataItem>();

                for (int i = 1; i <= mOCnt; i++)
                {
                    OrderDataItem masterOrderItem = GetMasterOrderData(MasterOrderDataWorker, string.Format(CultureInfo.InvariantCulture, "{0}/{1}{2}/", "MOs", "MO", i));
                    if (masterOrderItem != null)
                    {
                        orderDataItems.Add(masterOrderItem);
                    }
                    else
                    {
                        MAM_M.LogError("Master Order not found.", false);
                    }
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    MAM_M.Main_UserControl.Main_VM.AddMasterOrderDataItems(orderDataItems);
                }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        /// <summary>
        /// Maps one master order entry to an OrderDataItem; Login comes from the message-level
        /// MLog, not from the entry.
        /// </summary>
        private OrderDataItem GetMasterOrderData(string data, string token)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS5", "Missing required information - data parameter is null", null));
                    return null;
                }
                if (token == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS8", "Missing required information - token string parameter is null", null));
                    return null;
                }

                return new OrderDataItem
                {
                    Login = GetTag(data, "MLog", string.Empty),
                    Order = GetTag(data, token + "MONum", string.Empty),
                    Symbol = GetTag(data, token + "Sym", string.Empty),
                    Command = GetTag(data, token + "Typ", string.Empty),
                    Volume = GetTag(data, token + "Vol", string.Empty),
                    OpenTime = GetTag(data, token + "OTme", string.Empty),
                    OpenPrice = GetTag(data, token + "OPr", string.Empty),
                    StopLoss = GetTag(data, token + "SL", string.Empty),
                    TakeProfit = GetTag(data, token + "TP", string.Empty),
                    Swap = GetTag(data, token + "Swp", string.Empty),
                    ClientCommission = GetTag(data, token + "Comm", string.Empty),
                    ProfitLoss = GetTag(data, token + "PnL", string.Empty),
                };
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return null;
        }
        /// <summary>
        /// Sub order counterpart of GetMasterOrderData: the login comes from the entry's SLog and
        /// the number from SONum, and missing tags become empty strings.
        /// </summary>
        private OrderDataItem GetSubOrderData(string data, string token)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");

            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS5", "Missing required information - data parameter is null", null));
                    return null;
                }

                if (token == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("MIS8", "Missing required information - token string parameter is null", null));
                    return null;
                }

                return new OrderDataItem
                {
                    Login = GetTag(data, token + "SLog", string.Empty),
                    Order = GetTag(data, token + "SONum", string.Empty),
                    Symbol = GetTag(data, token + "Sym", string.Empty),
                    Command = GetTag(data, token + "Typ", string.Empty),
                    Volume = GetTag(data, token + "Vol", string.Empty),
                    OpenTime = GetTag(data, token + "OTme", string.Empty),
                    OpenPrice = GetTag(data, token + "OPr", string.Empty),
                    StopLoss = GetTag(data, token + "SL", string.Empty),
                    TakeProfit = GetTag(data, token + "TP", string.Empty),
                    Swap = GetTag(data, token + "Swp", string.Empty),
                    ClientCommission = GetTag(data, token + "Comm", string.Empty),
                    ProfitLoss = GetTag(data, token + "PnL", string.Empty),
                };
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Status poll request: the tracking id set by the Processing reply plus the master login.
        /// The checker must exist, or building the request throws.
        /// </summary>
        private string BuildRequestStatusRequestString()
        {
            StringBuilder messageToSend = new StringBuilder();
            messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_REQSTS_REQ"));
            messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "ReqTrkID", MAM_M.AllocationUpdateProgressChecker.RequestTrackingID, "ReqTrkID"));
            messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt, "MLog"));

            messageToSend.Append(CommonMessageTrailer());

            return messageToSend.ToString();
        }

        /// <summary>
        /// Stops polling and closes the progress dialog with true, returning false if closing
        /// throws.
        /// </summary>
        private bool StopProgressUpdate()
        {
            try
            {
                Elviria.Resources.Logger.Log.Debug("Closing the Progress update box.");
                ProgressUpdateTimer.Stop();
                DialogHost.CloseDialogCommand.Execute(true, UpdateAllocationProgressDialogue);
            }
            catch (Exception ex)
            {
                Elviria.Resources.Logger.Log.WarnFormat("Failed to closed progress dialog {0}", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set by ProgressUpdateHandler when every order is accounted for, and cleared by the next
        /// ProgressUpdateTimer tick after it finalises the dialog.
        /// </summary>
        private bool ProgressComplete { get; set; }

        /// <summary>
        /// Translates the template and then fills its {0}, {1} placeholders, so translated texts
        /// must keep the same placeholders.
        /// </summary>
        private string TranslateWithValue(string textID, string defaultText, params object[] listOfValues)
        {
            return (string.Format(TranslateMe.TM.Tr(textID, defaultText, null), listOfValues));
        }
        /// <summary>
        /// Updates or creates the progress dialog from a status report; when success plus failure
        /// reaches the total, it switches to an OK result view with either a success text or a
        /// per-account failure list.
        /// </summary>
        private void ProgressUpdateHandler(AllocationUpdateStatusEventArgs args)
        {
            Elviria.Resources.Logger.Log.Trace("Entering....");

            // For total 10, success 7 and failure 1, the text reads closed 7, failed 1, remaining
            // 2, and the bar below is set to 8 of 10.
            string progressMessage = string.Format(TranslateMe.TM.Tr("SUC1", "Succesfully closed: ", null) + args.SuccessfulOrders +
                Environment.NewLine + TranslateMe.TM.Tr("FAI5", "Failed to close: ", null) + args.FailedOrders +
                Environment.NewLine + TranslateMe.TM.Tr("REM1", "Remaining positions: ", null) + (args.TotalOrders - (args.SuccessfulOrders + args.FailedOrders)));

            if (UpdateAllocationProgressDialogue != null)
            {
                Elviria.Resources.Logger.Log.DebugFormat("Updating the dialog box with the new values {0}", args.ToString());
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressMax = args.TotalOrders;
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressValue = args.SuccessfulOrders + args.FailedOrders;
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TranslateWithValue("CLO1", "Closing {0} open positions", args.TotalOrders.ToString());
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = progressMessage;
            }
            else
            {
                // The first report only creates and shows the dialog; its values are filled by
                // later reports, or by the completion block below on this call.
                UpdateAllocationProgressDialogue = new Dialog_Progress_UserControl(isMT5);
                DialogHost.Show(UpdateAllocationProgressDialogue, "SecondaryDialogHost", CancelUpdateProcess);
            }

            // Completion is reached when every order is accounted for. ProgressComplete is then
            // raised so that the next timer tick stops polling and leaves the dialog open with an
            // OK button.
            if (args.SuccessfulOrders + args.FailedOrders == args.TotalOrders)
            {
                Elviria.Resources.Logger.Log.Debug("Finished Progress updates");
                ProgressComplete = true;

                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = TranslateMe.TM.Tr("OK1", "OK", null);
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.EnableCancel = true;
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressBarVisibility = false;

                if (args.SuccessfulOrders == args.TotalOrders)
                {
                    Elviria.Resources.Logger.Log.Debug("Launching the failed result box");

                    UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = TranslateMe.TM.Tr("ALL12", "All account updates have been completed.", null);
                    UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TranslateMe.TM.Tr("SUC2", "Success", null);
                }
                else
                {
                    string failedLoginsString = "";
                    foreach (string failedLogin in args.FailedLogins)
                    {
                        failedLoginsString += Environment.NewLine + TranslateMe.TM.Tr("FAI6", "Failed to update account: ", null) + failedLogin;
                    }
                    string errorSummary;
                    // Three summaries: exactly one account that failed, "All N accounts failed",
                    // or for 2 failures out of 5 "Total 2 out of 5 accounts failed.", each
                    // followed by one line per failed login.
                    if (args.FailedLogins.Count == 1 && args.TotalLogins == 1)
                    {
                        errorSummary = TranslateMe.TM.Tr("ONE1", "One account failed.", null);
                    }
                    else if (args.FailedLogins.Count == args.TotalLogins)
                    {
                        errorSummary = TranslateWithValue("ALL7", "All {0} accounts failed", args.TotalLogins);
                    }
                    else
                    {
                        errorSummary = TranslateWithValue("TOT7", "Total {0} out of {1} accounts failed.", args.FailedLogins.Count, args.TotalLogins);
                    }
                    errorSummary += failedLoginsString;

                    Elviria.Resources.Logger.Log.Debug("Launching the failed result box");

                    UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = TranslateMe.TM.Tr("ACC4", "Account updates finished: ", null) + errorSummary;
                    UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TranslateMe.TM.Tr("FIN1", "Finished with Errors", null);
                }
            }
        }


        /// <summary>
        /// Sends one status poll while a tracked update is still running and not cancelled;
        /// otherwise stops the progress timer, which ends polling.
        /// </summary>
        public void GetRequestStatus()
        {
            try
            {
                if (MAM_M.AllocationUpdateProgressChecker != null && MAM_M.AllocationUpdateProgressChecker.State != RequestState.Complete
                        && !MAM_M.CancellationTokenSource.IsCancellationRequested)
                {
                    Send(BuildRequestStatusRequestString());
                }
                else
                {
                    //stop the dialogue box
                    ProgressUpdateTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }

        }
        /// <summary>
        /// Shows an indeterminate "Please wait" dialog for MT4 pages if none is open, then starts
        /// polling. The MT4 tick does not send status requests, so the timer here only counts down.
        /// </summary>
        public void ShowMT4ProgressDialogue()
        {
            if (UpdateAllocationProgressDialogue == null)
            {
                UpdateAllocationProgressDialogue = new Dialog_Progress_UserControl(isMT5);
                DialogHost.Show(UpdateAllocationProgressDialogue, "SecondaryDialogHost", CancelUpdateProcess);

                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = TranslateMe.TM.Tr("PLE10", "Please wait", null);

                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = TranslateMe.TM.Tr("PRO6", "Processing updates", null);
                UpdateAllocationProgressDialogue.Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressBarVisibility = false;
            }

            // A new token source for each run; CancelUpdateProcess cancels it when the dialog
            // closes, which GetRequestStatus then sees.
            MAM_M.CancellationTokenSource = new System.Threading.CancellationTokenSource();
            
            ProgressUpdateTimer.Start();
        }

        /// <summary>
        /// Builds the update pages, creates a progress checker for the page count and total rows,
        /// and sends each page: inline on MT5, and through Task.Run on MT4 so the UI stays
        /// responsive while the plugin processes it.
        /// </summary>
        private async Task ApplyAllocationChanges(QueryMarketOption queryMarketOption)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                int totalUpdates = 0;
                // Three MT4 pages holding 2500 changed rows give updateRequests.Count 3 and
                // totalUpdates 2500.
                List<string> updateRequests = BuildUpdateAllocationDataRequest(queryMarketOption, out totalUpdates).ToList();
                if (!updateRequests.Any())
                {
                    DisplaySnackbarMessage(TranslateMe.TM.Tr("NO2", "No updates to send.", null));
                    return;
                }
                
                // ProgressUpdateHandler is handed to the checker; replies report through it with
                // ReportProgress, ReportSuccess or ReportFailure.
                MAM_M.AllocationUpdateProgressChecker = new AllocationUpdateProgressChecker(updateRequests.Count, totalUpdates, ProgressUpdateHandler);
                // Forces a fresh dialog for this run, so values from an earlier run do not remain
                // on screen.
                UpdateAllocationProgressDialogue = null;
                // In case there are many pages to send in MT4
                foreach (var updateAllocationRequest in updateRequests)
                {
                    // Advances the checker before each page is sent, so replies are counted
                    // against the current page.
                    MAM_M.AllocationUpdateProgressChecker.NextCommand();

                    if (isMT5)
                    {
                        Send(updateAllocationRequest);
                    }
                    else
                    {
                        taskOperation = true;
                        
                        ShowMT4ProgressDialogue();

                        // Awaited, so MT4 pages go out one at a time; the next page is built only
                        // after the previous reply has been handled.
                        await Task.Run(() => Send(updateAllocationRequest));

                    }

                    // only display the progress dialog when the process needs to be tracked.
                    if (MAM_M.AllocationUpdateProgressChecker.IsTrackingRequired())
                    {
                        DisplayProgressDialogue();
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Creates the progress dialog if needed, shows it unless it already has focus, resets its
        /// countdown to ProgressTimeout, creates a new cancellation source and starts polling.
        /// </summary>
        private bool DisplayProgressDialogue()
        {
            try
            {
                if (UpdateAllocationProgressDialogue == null)
                {
                    UpdateAllocationProgressDialogue = new Dialog_Progress_UserControl(isMT5)
                    {
                        Dialog_TitleMessage_ViewModel = { Dialog_TitleMessage = { Title = TranslateMe.TM.Tr("PRO6", "Processing Updates", null) } }
                    };

                }
                // IsFocused is the only test for an already visible dialog; the countdown is reset
                // only when the dialog is shown here.
                if (!UpdateAllocationProgressDialogue.IsFocused)
                {
                    DialogHost.Show(UpdateAllocationProgressDialogue, "SecondaryDialogHost", CancelUpdateProcess);
                    UpdateAllocationProgressDialogue.DisplayTimeout = ProgressTimeout;
                }

                MAM_M.CancellationTokenSource = new System.Threading.CancellationTokenSource();

                ProgressUpdateTimer.Start();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closing handler of the progress dialog, run for both Cancel and OK: stops polling,
        /// cancels pending work and reloads everything, since updates may have been applied partly.
        /// </summary>
        private void CancelUpdateProcess(object sender, DialogClosingEventArgs eventArgs)
        {
            try
            {
                ProgressUpdateTimer.Stop();

                // Clear the ongoing pending requests. 
                MAM_M.CancellationTokenSource?.Cancel();

                // Need to refresh back, for there could have been some intermediate updates, allocated but not commited. 
                this.FullRefresh();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Turns each changed row into an All entry holding only the changed fields and groups the
        /// entries into pages; alteredLogins returns how many rows were included.
        /// </summary>
        private IEnumerable<string> BuildUpdateAllocationDataRequest(QueryMarketOption queryMarketOption, out int alteredLogins)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            alteredLogins = 0;
            try
            {
                List<string> messagePages = new List<string>();

                // MT4 uses a paging system, whilst MT5 doesn't. 
                int loginNo = 0;
                StringBuilder messageToSend = new StringBuilder();
                foreach (AllocationDataItem allocationDataItem in MAM_M.Main_UserControl.Main_VM.Main_M.AllocationData)
                {
                    // Until a changed row is appended loginNo stays 0, so the header is rebuilt
                    // for every row and unchanged rows leave nothing in the message.
                    if (loginNo == 0)
                    {
                        messageToSend.Clear();
                        messageToSend.Append(CommonMessageHeader("LogonDataManager", "UPD_ALLOC_REQ"));
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt.ToString(), "MLog"));
                        
                        // If request is sent as "1" the market is checked in advance.  
                        // If its sent as "0" in the first time and the market is closed, it will fail to all those accounts that needs closing positions.
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "QMS", (int)queryMarketOption, "QMS"));
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>", "Alls"));
                    }

                    StringBuilder bankAccStringBuilder = new StringBuilder();

                    // Exclusion codes: enabled and active gives 0, enabled but inactive gives 2,
                    // disabled gives 1; GetAllocationsWorker_DoWork counts 1 and 2 as inactive
                    // clients.
                    int exType = 0;
                    if (allocationDataItem.Enabled)
                    {
                        if (allocationDataItem.Active)
                        {
                            exType = 0;
                        }
                        else
                        {
                            exType = 2;
                        }
                    }
                    else
                    {
                        exType = 1;
                    }

                    // Each field is sent only when it differs from the value last read from the
                    // server, and the multiplier and lot factor only when their validator accepts
                    // the text.
                    if (exType != allocationDataItem.ExclusionTypeServer)
                    {
                        bankAccStringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "Ex", exType, "Ex"));
                    }

                    // Check that the number is valid before sending and
                    // it is different from the server to minimise the amount of messages
                    if (allocationDataItem.RiskMultiplier != allocationDataItem.RiskMultiplierServer
                        && new RiskMultiplier().Validate(allocationDataItem.RiskMultiplier, null).IsValid)
                    {
                        bankAccStringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "BM", allocationDataItem.RiskMultiplier, "BM"));
                    }

                    // Check that the number is valid before sending and
                    // it is different from the server to minimise the amount of messages
                    if (allocationDataItem.LotFactor != allocationDataItem.LotFactorServer
                        && new LotFactor().Validate(allocationDataItem.LotFactor, null).IsValid)
                    {
                        bankAccStringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "LF", allocationDataItem.LotFactor, "LF"));
                    }

                    // Entries are numbered from 0 within a page (All0, All1, …), and loginNo
                    // doubles as that page's count for ACnt.
                    if (bankAccStringBuilder.Length > 0)
                    {
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}{1}>", "All", loginNo));
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "SLog", allocationDataItem.Login, "SLog"));
                        messageToSend.Append(bankAccStringBuilder.ToString());
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "</{0}{1}>", "All", loginNo));
                        loginNo++;
                        bankAccStringBuilder.Clear();
                    }

                    // At 1000 entries an MT4 page is closed with </Alls>, its ACnt and </St>; the
                    // next changed row starts a new header. On MT5 the loop never splits, so a
                    // single page holds every row.
                    if (loginNo == MT4PageSize && !isMT5)
                    {
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "</{0}>", "Alls"));
                        messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "ACnt", loginNo.ToString(CultureInfo.InvariantCulture), "ACnt"));
                        messageToSend.Append(CommonMessageTrailer());
                        messagePages.Add(messageToSend.ToString());
                        alteredLogins += loginNo;
                        loginNo = 0;
                    }
                }

                // Adds the rows of the last, partly filled page; full pages were counted when they
                // were closed.
                alteredLogins += loginNo;

                // Send the remaining 
                if (loginNo > 0)
                {
                    messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "</{0}>", "Alls"));
                    messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "ACnt", loginNo.ToString(CultureInfo.InvariantCulture), "ACnt"));
                    messageToSend.Append(CommonMessageTrailer());
                    messagePages.Add(messageToSend.ToString());
                }

                return messagePages;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            // Returned on an exception; ApplyAllocationChanges then fails in ToList, and that is
            // logged there.
            return null;
        }


        /// <summary>
        /// Asks the server for the next block of the reply identified by uid; the reply arrives
        /// through Send and is dispatched like the first block.
        /// </summary>
        public void GetNextMessageBlock(string uid, int masterLogin)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                StringBuilder messageToSend = new StringBuilder();
                // Reuses the caller's UID so the server continues the same reply instead of
                // starting a new one.
                messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_NXT_BLK", uid));
                messageToSend.Append(string.Format("<{0}>{1}</{2}>", "MLog", masterLogin.ToString(), "MLog"));
                messageToSend.Append(CommonMessageTrailer());
                Send(messageToSend.ToString());
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }


        /// <summary>
        /// Stores the block and its last flag and starts the allocations worker; a null block also
        /// ends the refresh.
        /// </summary>
        private void ParseAllocationDataResponse(string data, bool isLast = false)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("DAT1", "Data parameter is null.", null));
                    ErrorBeforeRefreshTimeout();
                    return;
                }
                AllocationsDataWorker = data;
                AllocationsIsLastWorker = isLast;
                GetAllocationsWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Refresh becomes available again only when neither orders nor allocations are still
        /// loading.
        /// </summary>
        private void CheckAllComplete()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.Main_UserControl.Main_VM.Main_M.RefreshIsEnabled = 
                    !(MAM_M.Main_UserControl.Main_VM.Main_M.OrdersUpdating || MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsUpdating);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// On the last block, publishes the client counts, the summed balances and the master
        /// balances, then clears the loading flags; otherwise asks for the next block with the same
        /// UID and master login.
        /// </summary>
        private void GetAllocationsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (AllocationsIsLastWorker)
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.ActiveClients = MAM_M.ActiveClientCount.ToString();
                    MAM_M.Main_UserControl.Main_VM.Main_M.InactiveClients = MAM_M.InactiveClientCount.ToString();
                    // The sum was collected as a double by the worker and is shown with two
                    // decimals, e.g. 1234.5 becomes "1,234.50".
                    MAM_M.Main_UserControl.Main_VM.Main_M.SumOfSubAccountBalances = Convert.ToDecimal(MAM_M.SumOfSubAccountBalances, CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture);

                    // A separate try, so a bad balance is logged without skipping the
                    // CheckBalances call and the flag resets that follow.
                    try
                    {
                        var mBal = GetTag(AllocationsDataWorker, "MBal", string.Empty);
                        if (!string.IsNullOrWhiteSpace(mBal))
                        {
                            MAM_M.Main_UserControl.Main_VM.Main_M.MasterBalance = Convert.ToDecimal(mBal, CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            MAM_M.LogError(TranslateMe.TM.Tr("INV6", "Invalid Master Balance in the response", null));
                        }

                        var mActBal = GetTag(AllocationsDataWorker, "MActBal", string.Empty);
                        if (!string.IsNullOrWhiteSpace(mActBal))
                        {
                            MAM_M.Main_UserControl.Main_VM.Main_M.ActiveBalance = Convert.ToDecimal(mActBal, CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            MAM_M.Main_UserControl.Main_VM.Main_M.ActiveBalance = string.Empty;
                            MAM_M.LogError(TranslateMe.TM.Tr("INV7", "Invalid Active Balance in the response", null));
                        }
                    }
                    catch (Exception exception)
                    {
                        MAM_M.LogError(exception);
                    }

                    // Runs after the last block's items have been added, because the worker
                    // marshalled them to the dispatcher before this completion ran.
                    MAM_M.Main_UserControl.Main_VM.CheckBalances();
                    MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsUpdating = false;
                    MAM_M.Main_UserControl.Main_VM.Main_M.AllChecked = false;
                    // to disable the allocation buttons after a refresh 
                    MAM_M.Main_UserControl.Main_VM.Main_M.AllocationMultiSelected = false;

                    CheckAllComplete();
                }
                else
                {
                    string uid = GetTag(AllocationsDataWorker, "UID", string.Empty);
                    int masterLogin = int.Parse(GetTag(AllocationsDataWorker, "MLog", string.Empty), CultureInfo.InvariantCulture);
                    GetNextMessageBlock(uid, masterLogin);
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }
        
        /// <summary>
        /// Worker-thread parse of ACnt entries "Alls/All1/" onward. It adds to the model's balance
        /// sum and client counters, which block 1 of each reply resets, and subscribes the row's
        /// move-not-allowed events.
        /// </summary>
        private void GetAllocationsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                int aCnt = int.Parse(GetTag(AllocationsDataWorker, "ACnt", string.Empty), CultureInfo.InvariantCulture);

                List<AllocationDataItem> allocationDataItems = new List<AllocationDataItem>();

                for (int i = 1; i <= aCnt; i++)
                {
                    AllocationDataItem allocationDataItem = GetIndividualAllocationData(AllocationsDataWorker, string.Format(CultureInfo.InvariantCulture, "{0}/{1}{2}/", "Alls", "All", i));
                    if (allocationDataItem != null)
                    {
                        allocationDataItem.FullToAllocation += AllocData_FullToAllocation;
                        allocationDataItem.AllocationToFull += AllocData_AllocationToFull;

                        // Disabled rows (exclusion 1) are left out of the balance sum. Balance is
                        // already formatted, so "1,234.50" is parsed back with the invariant
                        // culture as 1234.5.
                        if (!allocationDataItem.ExclusionType.Equals(1))
                        {
                            MAM_M.SumOfSubAccountBalances += Convert.ToDouble(allocationDataItem.Balance, CultureInfo.InvariantCulture);
                        }
                        // Exclusion 1 or 2 counts as inactive and every other value as active, so
                        // the two counts add up to the number of parsed rows.
                        if (allocationDataItem.ExclusionType.Equals(1) || allocationDataItem.ExclusionType.Equals(2))
                        {
                            MAM_M.InactiveClientCount++;
                        }
                        else
                        {
                            MAM_M.ActiveClientCount++;
                        }

                        allocationDataItems.Add(allocationDataItem);
                    }
                    else
                    {
                        MAM_M.LogError(TranslateMe.TM.Tr("ALL8", "Allocation Item not found.", null), false);
                    }
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    MAM_M.Main_UserControl.Main_VM.AddAllocationDataItems(allocationDataItems);
                }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Fired by an allocation row when a move is refused; only an error text is logged and the
        /// row handles the refusal itself.
        /// </summary>
        private void AllocData_AllocationToFull(object sender, EventArgs e)
        {
            MAM_M.LogError(TranslateMe.TM.Tr("YOU2", "You can only move from Allocation to Included.", null));
        }

        private void AllocData_FullToAllocation(object sender, EventArgs e)
        {
            MAM_M.LogError(TranslateMe.TM.Tr("YOU1", "You can only move from Full to Included.", null));
        }

        /// <summary>
        /// Builds one allocation row from the entry at token. Money fields are reformatted with two
        /// decimals, and the Server copies keep the values read from the server for later change
        /// detection.
        /// </summary>
        private AllocationDataItem GetIndividualAllocationData(string data, string token)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (data == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("DAT1", "Data parameter is null.", null));
                    return null;
                }
                if (token == null)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("TOK1", "Token parameter is null.", null));
                    return null;
                }

                // A missing sfe makes int.Parse throw, so the row comes back null and the worker
                // logs it as not found.
                int fullExclusionType = int.Parse(GetTag(data, token + "sfe", string.Empty), CultureInfo.InvariantCulture);

                return new AllocationDataItem
                {
                    Login = GetTag(data, token + "SLog", string.Empty),
                    Name = GetTag(data, token + "SN", string.Empty),
                    Group = GetTag(data, token + "Grp", string.Empty),
                    Leverage = GetTag(data, token + "Lvg", string.Empty),
                    Balance = Convert.ToDecimal(GetTag(data, token + "SBal", string.Empty), CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture),
                    Equity = Convert.ToDecimal(GetTag(data, token + "Eq", string.Empty), CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture),
                    Margin = Convert.ToDecimal(GetTag(data, token + "M", string.Empty), CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture),
                    FreeMargin = Convert.ToDecimal(GetTag(data, token + "FM", string.Empty), CultureInfo.InvariantCulture).ToString("#,##0.00", CultureInfo.InvariantCulture),

                    ExclusionType = Convert.ToInt32(GetTag(data, token + "Ex", string.Empty), CultureInfo.InvariantCulture),
                    ExclusionTypeServer = Convert.ToInt32(GetTag(data, token + "Ex", string.Empty), CultureInfo.InvariantCulture),

                    ShowFullExclusionType = fullExclusionType != 0,

                    LotFactorServer = GetTag(data, token + "LF", "1"),
                    LotFactor = GetTag(data, token + "LF", "1"),
                    RiskMultiplierServer = GetTag(data, token + "BM", "1"),
                    RiskMultiplier = GetTag(data, token + "BM", "1"),
                };
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return null;
        }

        /// <summary>
        /// Order matters: the main control is shown, master data is fetched inline, the password
        /// field is cleared, the session is marked logged in, then the table requests are queued.
        /// </summary>
        private void LoginSuccessful()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.SelectedControl = MAM_M.Main_UserControl;
                Send(BuildMasterDataRequest());
                ClearPassword?.Invoke(this, null);
                MAM_M.IsLoggedIn = true;
                GetTableData();
                DisplaySnackbarMessage(TranslateMe.TM.Tr("LOG12", "Login Successful.", null));
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Queues the allocation and master orders requests; each runs after its own 500 ms delay,
        /// so their replies come after this method returns.
        /// </summary>
        private void GetTableData()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                GetAllocationTableData();
                GetMasterOrdersTableData();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Marks allocations as loading and clears the table, then sends GET_ALLOC_REQ after 500 ms
        /// on the UI synchronisation context captured here.
        /// </summary>
        private void GetAllocationTableData()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                using (new WaitCursor())
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.AllocationsUpdating = true;
                    MAM_M.Main_UserControl.Main_VM.Main_M.AllocationData.Clear();

                    // The sleep runs on a pool thread and the send runs as a continuation on the
                    // UI thread; the wait cursor is disposed before the send runs.
                    Task.Factory.StartNew(() => 
                    { 
                        Thread.Sleep(500);
                    }).ContinueWith(t => {
                        Send(BuildGetAllocationsRequest());
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Same delayed-send pattern for GET_MORDERS_REQ, clearing the master orders table first.
        /// </summary>
        private void GetMasterOrdersTableData()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                using (new WaitCursor())
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.OrdersUpdating = true;
                    MAM_M.Main_UserControl.Main_VM.Main_M.MasterOrderData.Clear();

                    Task.Factory.StartNew(() => {
                        Thread.Sleep(500);
                    }).ContinueWith(t => {
                        Send(BuildGetMasterOrdersRequest());
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeRefreshTimeout();
            }
        }

        /// <summary>
        /// Clears the selected master's sub orders and, after 500 ms, asks for the sub orders of
        /// order; the number is parsed inside the continuation, so a bad value fails only there.
        /// </summary>
        private void GetSubOrdersTableData(string order)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                using (new WaitCursor())
                {
                    MAM_M.Main_UserControl.Main_VM.Main_M.SubOrdersUpdating = true;
                    MAM_M.Main_UserControl.Main_VM.Main_M.SelectedMasterOrderData.SubOrderData.Clear();

                    Task.Factory.StartNew(() => {
                        Thread.Sleep(500);
                    }).ContinueWith(t => {
                        Send(BuildGetSubOrdersRequest(Convert.ToInt32(order, CultureInfo.InvariantCulture)));
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
        }

        /// <summary>
        /// Builds the request for the allocation data of the master login.
        /// </summary>
        private string BuildGetAllocationsRequest()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                StringBuilder messageToSend = new StringBuilder();
                messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_ALLOC_REQ"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt.ToString(), "MLog"));
                messageToSend.Append(CommonMessageTrailer());
                return messageToSend.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }


        /// <summary>
        /// Reads the text of St/setting from a reply, where setting may be a path such as
        /// "Alls/All3/SLog". An empty input, no match, a non-element match or a parse error gives
        /// defaultValue.
        /// </summary>
        public string GetTag(string xml, string setting, string defaultValue)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return defaultValue;
                }

                var xmlDocument = new XmlDocument();
                // Every & is escaped before parsing so a raw ampersand in a value does not make
                // LoadXml throw; each call parses the whole reply again.
                xmlDocument.LoadXml(xml.Replace("&", "&amp;"));
                var navigator = xmlDocument.CreateNavigator();
                navigator.MoveToRoot();
                StringBuilder xpath = new StringBuilder();
                // The path is relative to the document root, so St must be the reply's top
                // element.
                xpath.Append("St/").Append(setting);
                var node = navigator.Select(xpath.ToString());
                if (node.MoveNext())
                {
                    if (node.Current != null)
                    {
                        if (node.Current.NodeType == XPathNodeType.Element)
                        { 
                            if (node.Current.Value != null)
                            {
                                return node.Current.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads bytes one at a time from the TCP stream into sb while data is available, returning
        /// true as soon as the text contains &lt;/St&gt;.
        /// </summary>
        private bool ParseTelnet(StringBuilder sb)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (MAM_M.Client == null)
                {
                    return false;
                }
                while (MAM_M.Client.Available > 0)
                {
                    if (!MAM_M.Client.Connected)
                    {
                        return false;
                    }
                    var netStream = MAM_M.Client.GetStream();
                    if (!netStream.DataAvailable)
                    {
                        return false;
                    }
                    try
                    {
                        int b = netStream.ReadByte();
                        if (b != -1)
                        {
                            sb.Append((char)b);
                            // The whole buffer is turned into a string after every byte to look
                            // for the closing tag.
                            if (sb.ToString().Contains(string.Format(CultureInfo.InvariantCulture, "</{0}>", "St")))
                            {
                                return true;
                            }
                        }
                    }
                    catch (IOException ex)
                    {
                        MAM_M.LogError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return false;
        }


        /// <summary>
        /// Polls ParseTelnet until it finds &lt;/St&gt;. With nothing arriving, the loop gives up
        /// after 40 tries with 50 ms sleeps, about two seconds, and returns whatever was gathered.
        /// </summary>
        private string Read()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (!MAM_M.Client.Connected)
                {
                    MAM_M.LogError(TranslateMe.TM.Tr("CLI2", "Client not connected.", null));
                    return "";
                }
                var sb = new StringBuilder();
                int retries = 0;
                do
                {
                    if (ParseTelnet(sb))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(50);
                    retries++;
                } while (MAM_M.Client != null && (MAM_M.Client.Available > 0 || MAM_M.Client.Available == 0 && retries < 40));

                return sb.ToString().Length == 0 ? string.Empty : sb.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        /// <summary>
        /// Request for the master's summary data, answered by GET_MDATA_RESP.
        /// </summary>
        private string BuildMasterDataRequest()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                StringBuilder messageToSend = new StringBuilder();
                messageToSend.Append(CommonMessageHeader("LogonDataManager", "GET_MDATA_REQ"));
                messageToSend.Append(string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "MLog", MAM_M.LoginInt.ToString(), "MLog"));
                messageToSend.Append(CommonMessageTrailer());
                return messageToSend.ToString();
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return "";
        }

        

        /// <summary>
        /// Creates the MT4 manager object; connecting and logging in happen later in
        /// EnsureManagerLogin.
        /// </summary>
        public void ConnectMT4()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                MAM_M.MT4Manager = new MT4Manager(true);
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// Loads and creates the MT5 manager and reports a failure both on the login screen and in
        /// the log; false stops ConnectToMT.
        /// </summary>
        public bool ConnectMT5()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                var retCode = CreateMt5Manager();
                if (retCode != MTRetCode.MT_RET_OK)
                {
                    MAM_M.Login_UserControl.Login_VM.LoginFailed(TranslateMTRetCode(retCode));
                    MAM_M.LogError(TranslateMe.TM.Tr("FAI2", "Failed to create MT5 Manager", null));
                    ErrorBeforeLoginTimeout();
                    return false;
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the manager for the chosen version, then either logs the manager in on a
        /// background worker, which sends the logon when it completes, or sends the logon right
        /// away.
        /// </summary>
        public void ConnectToMT()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4))
                {
                    ConnectMT4();
                }
                else
                {
                    if (!ConnectMT5())
                    {
                        return;
                    }
                }

                if (MAM_M.UseManagerProtocol)
                {
                    // If the credentials file cannot be read, the error is logged, the login
                    // state is reset and no manager login is tried.
                    if (!LoadManagerLoginDetailsFromSettings())
                        return;
                    TryManagerLogin.RunWorkerAsync();
                }
                else
                {
                    SendLogin();
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }

        /// <summary>
        /// Back on the UI thread: a successful manager login goes on to SendLogin; otherwise the
        /// translated return code is shown on the login screen.
        /// </summary>
        private void TryManagerLogin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                if (ManagerLoginResult)
                {
                    SendLogin();
                }
                else
                {
                    MAM_M.Login_UserControl.Login_VM.LoginFailed(TranslateMTRetCode(ManagerLoginRetCode));
                    ErrorBeforeLoginTimeout();
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
            }
        }
        /// <summary>
        /// Try to login to the manager and store the connection (if it succeeds) for future usage.
        /// </summary>
        private void TryManagerLogin_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; both fields are read back by RunWorkerCompleted.
            ManagerLoginRetCode = EnsureManagerLogin();

            ManagerLoginResult = ManagerLoginRetCode == MTRetCode.MT_RET_OK;
        }

        /// <summary>
        /// Connects and logs in the manager to MT4 or MT5.
        /// </summary>
        /// <returns>
        /// The return code of the connection attempt; MT_RET_OK if it succeeded.
        /// </returns>
        private MTRetCode EnsureManagerLogin()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                // MT4 maps its two boolean steps to return codes: a failed connect gives
                // MT_RET_ERR_NETWORK and a failed login gives MT_RET_AUTH_ACCOUNT_INVALID.
                if (MAM_M.SelectedMTVersion.Equals(MTVersion_MT4))
                {
                    if (!MAM_M.MT4Manager.Connect(MAM_M.ServerName))
                    {
                        return MTRetCode.MT_RET_ERR_NETWORK;
                    }
                    return MAM_M.MT4Manager.Login(Convert.ToInt32(MAM_M.ManagerLoginName,CultureInfo.InvariantCulture), MAM_M.ManagerPassword) ? MTRetCode.MT_RET_OK : MTRetCode.MT_RET_AUTH_ACCOUNT_INVALID;
                }
                else
                {

                    MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, "EnsureManagerLogin {0}", Convert.ToInt32(MAM_M.ManagerLoginName, CultureInfo.InvariantCulture));
                    MTRetCode retCode = MTRetCode.MT_RET_OK_NONE;
                    // MT5 connects and logs in in one call using the stored manager login as an
                    // unsigned number; the code is logged and returned as it is.
                    retCode = MAM_M.MT5Manager.Connect(MAM_M.ServerName, Convert.ToUInt64(MAM_M.ManagerLoginName, CultureInfo.InvariantCulture), MAM_M.ManagerPassword, null, 0, 5000);
                    MAM_M.MT5Manager.LoggerOut(EnMTLogCode.MTLogOK, "EnsureManagerLogin {0}",  retCode);
                    // Fixed 200 ms pause after every MT5 connect attempt, whatever its result.
                    System.Threading.Thread.Sleep(200);

                    return retCode;
                }
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
                ErrorBeforeLoginTimeout();
                return MTRetCode.MT_RET_ERROR;
            }
        }

        /// <summary>
        /// The create mt 5 manager.
        /// </summary>
        /// <returns>
        /// The MT5CommonAPI.MTRetCode.
        /// </returns>
        public MTRetCode CreateMt5Manager()
        {
            Elviria.Resources.Logger.Log.Trace("Entering...");
            try
            {
                string strerror = string.Empty;
                uint version = 0;
                MTRetCode retCode = MTRetCode.MT_RET_OK_NONE;

                // load manager API
                if ((retCode = SMTManagerAPIFactory.Initialize("./")) != MTRetCode.MT_RET_OK)
                {
                    strerror = TranslateMe.TM.Tr("LOA1", "Loading manager API failed", null) + " (" + retCode.ToString() + ")";
                    MAM_M.LogError(strerror);
                    return retCode;
                }

                // checking version
                if ((retCode = SMTManagerAPIFactory.GetVersion(ref version)) != MTRetCode.MT_RET_OK)
                {
                    strerror = TranslateMe.TM.Tr("DEA1", "Dealer: getting version failed", null) + " (" + retCode.ToString() + ")";
                    MAM_M.LogError(strerror);
                    return retCode;
                }

                // The loaded API must report exactly the version this wrapper was built for; any
                // other version stops before a manager is created.
                if (version != QuasaVo.MT5ManagerAPI.SMTManagerAPIFactory.ManagerAPIVersion)
                {
                    strerror = TranslateMe.TM.Tr("DEA2", "Dealer: wrong Manager API version. Required version: ", null) + QuasaVo.MT5ManagerAPI.SMTManagerAPIFactory.ManagerAPIVersion;
                    MAM_M.LogError(strerror);
                    return MTRetCode.MT_RET_ERROR;
                }

                // create manager interface
                if ((MAM_M.MT5Manager = SMTManagerAPIFactory.CreateManager(QuasaVo.MT5ManagerAPI.SMTManagerAPIFactory.ManagerAPIVersion, ref retCode)) == null || retCode != MTRetCode.MT_RET_OK)
                {
                    strerror = TranslateMe.TM.Tr("DEA3", "Dealer: creating manager interface failed", null) + " (" + QuasaVo.MT5ManagerAPI.SMTManagerAPIFactory.ManagerAPIVersion + ")";
                    MAM_M.LogError(strerror);
                    return retCode;
                }
                return retCode;
            }
            catch (Exception ex)
            {
                MAM_M.LogError(ex);
            }
            return MTRetCode.MT_RET_ERROR;
        }

        /// <summary>
        /// Disposes the four background workers; the null checks allow disposing before they were
        /// created.
        /// </summary>
        public void Dispose()
        {
            GetAllocationsWorker?.Dispose();
            GetMasterOrdersWorker?.Dispose();
            GetSubOrdersWorker?.Dispose();
            TryManagerLogin?.Dispose();
        }
    }
}
