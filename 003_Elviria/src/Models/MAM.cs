/*
 * Holds the application-wide state the WPF views bind to: language and theme, login and server
 * details, manager credentials, settings, account totals, logging choices and the live connection
 * objects. Every settable property stores through MutateVerbose, so a change notification is
 * raised only when the new value differs from the stored one. The two views are created along with
 * the model, and SelectedControl holds whichever control is currently assigned. The managers, the
 * progress checker, the cancellation source and the TCP client are plain public fields, so
 * assigning them raises no notification.
 */
using Elviria.Resources;
using Elviria.Views;
using System.Collections.ObjectModel;
using QuasaVo.MT5ManagerAPI;
using System.Net.Sockets;
using System.Windows.Controls;
using System.Threading;
using log4net;
using System.Xml;
using TranslateMe;

namespace Elviria.Models
{
    public class MAM : Base_Model
    {

        #region Constructors

        public MAM()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// This property has no setter or backing field. Each get returns the translation
        /// singleton's collection, so the property raises no change notification of its own.
        /// Additions and removals are reported only by that collection.
        /// </summary>
        public ObservableCollection<string> Languages
        {
            get
            {
                return TM.Instance.AvailableLanguages;
            }
        }

        /// <summary>
        /// Defaults to "en". The setter only stores the value and raises a notification when it
        /// changes.
        /// </summary>
        public string SelectedLanguage
        {
            get => _SelectedLanguage;
            set => this.MutateVerbose(ref _SelectedLanguage, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Both views are built when the model is constructed, not on first use, so each model
        /// instance owns its own pair.
        /// </summary>
        public Main_View Main_UserControl { get; set; } = new Main_View();

        public Login_View Login_UserControl { get; set; } = new Login_View();

        /// <summary>
        /// Starts null until a caller assigns a control.
        /// </summary>
        public UserControl SelectedControl
        {
            get => _SelectedControl;
            set => this.MutateVerbose(ref _SelectedControl, value, RaisePropertyChanged());
        }

        public ObservableCollection<string> MTVersions
        {
            get => _MTVersions;
            set => this.MutateVerbose(ref _MTVersions, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Compared elsewhere against Utils.MTVersion_MT4 and MTVersion_MT5; it starts empty and
        /// is set from the login form on each login attempt.
        /// </summary>
        public string SelectedMTVersion
        {
            get => _SelectedMTVersion;
            set => this.MutateVerbose(ref _SelectedMTVersion, value, RaisePropertyChanged());
        }

        public string ServerName
        {
            get => _ServerName;
            set => this.MutateVerbose(ref _ServerName, value, RaisePropertyChanged());
        }

        public string ServerIPAddress
        {
            get => _ServerIPAddress;
            set => this.MutateVerbose(ref _ServerIPAddress, value, RaisePropertyChanged());
        }

        /// <summary>
        /// ServerPort and LoginInt stay 0 until they are set.
        /// </summary>
        public int ServerPort
        {
            get => _ServerPort;
            set => this.MutateVerbose(ref _ServerPort, value, RaisePropertyChanged());
        }

        public int LoginInt
        {
            get => _LoginInt;
            set => this.MutateVerbose(ref _LoginInt, value, RaisePropertyChanged());
        }

        public string Password
        {
            get => _Password;
            set => this.MutateVerbose(ref _Password, value, RaisePropertyChanged());
        }

        public string ManagerLoginName
        {
            get => _ManagerLoginName;
            set => this.MutateVerbose(ref _ManagerLoginName, value, RaisePropertyChanged());
        }

        public string ManagerPassword
        {
            get => _ManagerPassword;
            set => this.MutateVerbose(ref _ManagerPassword, value, RaisePropertyChanged());
        }

        public bool UseManagerConnection
        {
            get => _UseManagerConnection;
            set => this.MutateVerbose(ref _UseManagerConnection, value, RaisePropertyChanged());
        }

        public string SettingsFile
        {
            get => _SettingsFile;
            set => this.MutateVerbose(ref _SettingsFile, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Null until a document is assigned, so readers must allow for a missing settings
        /// document.
        /// </summary>
        public XmlDocument SettingsXML
        {
            get => _SettingsXML;
            set => this.MutateVerbose(ref _SettingsXML, value, RaisePropertyChanged());
        }

        public bool IsLoggedIn
        {
            get => _IsLoggedIn;
            set => this.MutateVerbose(ref _IsLoggedIn, value, RaisePropertyChanged());
        }

        public string ApplicationVersion
        {
            get => _ApplicationVersion;
            set => this.MutateVerbose(ref _ApplicationVersion, value, RaisePropertyChanged());
        }

        /// <summary>
        /// For these counters, setting an equal value raises nothing, because EqualityComparer
        /// default compares them. For the double this means exact equality, so a balance that
        /// differs only in its last bit still notifies.
        /// </summary>
        public double SumOfSubAccountBalances
        {
            get => _SumOfSubAccountBalances;
            set => this.MutateVerbose(ref _SumOfSubAccountBalances, value, RaisePropertyChanged());
        }

        public int ActiveClientCount
        {
            get => _ActiveClientCount;
            set => this.MutateVerbose(ref _ActiveClientCount, value, RaisePropertyChanged());
        }

        public int InactiveClientCount
        {
            get => _InactiveClientCount;
            set => this.MutateVerbose(ref _InactiveClientCount, value, RaisePropertyChanged());
        }

        public bool UseManagerProtocol
        {
            get => _UseManagerProtocol;
            set => this.MutateVerbose(ref _UseManagerProtocol, value, RaisePropertyChanged());
        }

        /// <summary>
        /// The four logging flags are stored independently. Nothing in this class keeps them
        /// mutually exclusive, so any combination can be set.
        /// </summary>
        public bool LoggingAll
        {
            get => _LoggingAll;
            set => this.MutateVerbose(ref _LoggingAll, value, RaisePropertyChanged());
        }

        public bool LoggingDebug
        {
            get => _LoggingDebug;
            set => this.MutateVerbose(ref _LoggingDebug, value, RaisePropertyChanged());
        }

        public bool LoggingError
        {
            get => _LoggingError;
            set => this.MutateVerbose(ref _LoggingError, value, RaisePropertyChanged());
        }

        public bool LoggingOff
        {
            get => _LoggingOff;
            set => this.MutateVerbose(ref _LoggingOff, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Starts true, so the light theme is the initial state.
        /// </summary>
        public bool IsLightTheme
        {
            get => _IsLightTheme;
            set => this.MutateVerbose(ref _IsLightTheme, value, RaisePropertyChanged());
        }

        #endregion Properties

        #region Fields

        /// <summary>
        /// These are fields rather than notifying properties. Assigning any of them raises no
        /// PropertyChanged, so bindings do not see the new value.
        /// </summary>
        public Elviria.MT4Net.MT4Manager MT4Manager;
        public QuasaVo.MT5ManagerAPI.CIMTManagerAPI MT5Manager;
        public AllocationUpdateProgressChecker AllocationUpdateProgressChecker;
        public CancellationTokenSource CancellationTokenSource;

        private string _SelectedLanguage = "en";
        private UserControl _SelectedControl;
        private ObservableCollection<string> _MTVersions = new ObservableCollection<string>();
        private string _SelectedMTVersion = "";
        private string _ServerName = "";
        private string _ServerIPAddress = "";
        private int _ServerPort;
        private int _LoginInt;
        private string _Password = "";
        private string _ManagerLoginName = "";
        private string _ManagerPassword = "";
        private bool _UseManagerConnection;
        private string _SettingsFile = "";
        private XmlDocument _SettingsXML;
        private bool _IsLoggedIn;
        private string _ApplicationVersion = "";

        private double _SumOfSubAccountBalances;
        private int _ActiveClientCount;
        private int _InactiveClientCount;

        private bool _UseManagerProtocol;

        private bool _LoggingAll;
        private bool _LoggingDebug;
        private bool _LoggingError;
        private bool _LoggingOff;
        private bool _IsLightTheme = true;

        /// <summary>
        /// Created with the model, before any server details exist. A new TcpClient is not
        /// connected until Connect is called on it.
        /// </summary>
        public TcpClient Client = new TcpClient();

        #endregion Fields
    }
}
