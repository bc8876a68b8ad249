using System.Collections.ObjectModel;
using Elviria.Resources;

namespace Elviria.Models
{
    /// <summary>
    /// The login form: MT version, "IP:port" server text with its parsed parts, master login and
    /// password. Login_ViewModel watches SelectedMTVersion, ServerName and LoginName and fills the
    /// parsed fields; strings start empty rather than null because the checks compare them to "".
    /// </summary>
    public class Login : Base_Model
    {
        #region Properties

        public string Password
        {
            get => _Password;
            set => this.MutateVerbose(ref _Password, value, RaisePropertyChanged());
        }

        public ObservableCollection<string> MTVersions
        {
            get => _MTVersions;
            set => this.MutateVerbose(ref _MTVersions, value, RaisePropertyChanged());
        }

        public string SelectedMTVersion
        {
            get => _SelectedMTVersion;
            set => this.MutateVerbose(ref _SelectedMTVersion, value, RaisePropertyChanged());
        }

        /// <summary>
        /// As typed, "IP:port"; ServerIPAddress and ServerPort are parsed from it by the view model.
        /// </summary>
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

        public int ServerPort
        {
            get => _ServerPort;
            set => this.MutateVerbose(ref _ServerPort, value, RaisePropertyChanged());
        }

        /// <summary>
        /// As typed; LoginInt is parsed from it by the view model (0 when not numeric).
        /// </summary>
        public string LoginName
        {
            get => _LoginName;
            set => this.MutateVerbose(ref _LoginName, value, RaisePropertyChanged());
        }

        public int LoginInt
        {
            get => _LoginInt;
            set => this.MutateVerbose(ref _LoginInt, value, RaisePropertyChanged());
        }

        public bool IsMT5
        {
            get => _IsMT5;
            set => this.MutateVerbose(ref _IsMT5, value, RaisePropertyChanged());
        }

        public bool UseManagerProtocol
        {
            get => _UseManagerProtocol;
            set => this.MutateVerbose(ref _UseManagerProtocol, value, RaisePropertyChanged());
        }

        /// <summary>
        /// True while a login attempt is running; cleared on success, failure or timeout.
        /// </summary>
        public bool LoggingIn
        {
            get => _LoggingIn;
            set => this.MutateVerbose(ref _LoggingIn, value, RaisePropertyChanged());
        }

        /// <summary>
        /// True when both MT4 and MT5 are supported, so the version can be chosen.
        /// </summary>
        public bool DualMTSupport
        {
            get => _DualMTSupport;
            set => this.MutateVerbose(ref _DualMTSupport, value, RaisePropertyChanged());
        }

        public bool IsLightTheme
        {
            get => _IsLightTheme;
            set => this.MutateVerbose(ref _IsLightTheme, value, RaisePropertyChanged());
        }

        #endregion Properties

        #region Fields

        private string _Password = "";
        private ObservableCollection<string> _MTVersions = new ObservableCollection<string>();
        private string _SelectedMTVersion = "";
        private string _ServerName = "";
        private string _ServerIPAddress = "";
        private int _ServerPort;
        private string _LoginName = "";
        private int _LoginInt;
        private bool _IsMT5;
        private bool _UseManagerProtocol;
        private bool _LoggingIn;
        private bool _DualMTSupport = true;
        private bool _IsLightTheme = true;

        #endregion Fields
    }
}
