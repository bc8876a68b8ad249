/*
 * Backs the login screen with a Login model: it fills the MetaTrader version list, restores and
 * saves the last server and login for each version through the application settings, and checks
 * the entries before asking a listener to log in. SetupOnFirstRun is called once after
 * construction to add the two versions, pick one and load its saved details. After that, the
 * model's property changes drive everything. Picking a version reloads that version's details, the
 * server text is split into IP address and port, and the login is parsed as a number, each written
 * back to settings. LoginCommand raises TryLogin, and LoginFailed takes back a refusal.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using TranslateMe;

using Elviria.Models;
using Elviria.Resources;
using static Elviria.Resources.Utils;
using Elviria.Properties;

namespace Elviria.ViewModels
{
    public class Login_ViewModel
    {
        //Handle the Login model instance
        public Login Login_M { get; set; }
        /// <summary>
        /// Carries error text from the Login model to whoever listens on this view model; it is
        /// raised only through NotifyErrorNow.
        /// </summary>
        public event SingleStringEventHandler NotifyError;
        /// <summary>
        /// The listener receives every connection value in one LoginEventArgs.
        /// </summary>
        public event LoginEventHandler TryLogin;

        //Forward errors raised by the Login model
        private void NotifyErrorNow(Object sender, SingleStringEventArgs args)
        {
            // The null check skips raising when nobody has subscribed; the text is wrapped in new
            // event args so that listeners see this view model as sender rather than the model.
            if (NotifyError != null)
            {
                NotifyError(this, new SingleStringEventArgs(args.str));
            }
        }

        /// <summary>
        /// The subscriptions are made here, before SetupOnFirstRun runs, so the parsing and
        /// settings writes in Login_M_PropertyChanged also apply to the values that setup loads.
        /// </summary>
        public Login_ViewModel()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Login_M = new Login();
                Login_M.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Login_M_PropertyChanged);
                Login_M.NotifyError += new SingleStringEventHandler(NotifyErrorNow);
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        /// <summary>
        /// Order matters: versions must exist before SelectMTVersion can choose one, and a version
        /// must be chosen before PopulateLoginDetails, which reads SelectedMTVersion to pick the
        /// MT4 or MT5 settings. UseManagerProtocol is set last, so it ends true whichever version
        /// was picked.
        /// </summary>
        public void SetupOnFirstRun()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                PopulateMTVersions();
                SelectMTVersion();

                PopulateLoginDetails();
                Login_M.UseManagerProtocol = true;
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        /// <summary>
        /// Clears the in-progress flag so the form can be used again, then shows the reason through
        /// the model's error path.
        /// </summary>
        public void LoginFailed(string reason)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Login_M.LoggingIn = false;
                Login_M.LogError(reason);
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        private void Login_M_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Equals("SelectedMTVersion"))
                {
                    // The choice is saved at once, so the next start selects the same version.
                    Settings.Default.DefaultMTVersion = Login_M.SelectedMTVersion;
                    Settings.Default.Save();

                    //repopulate login details
                    PopulateLoginDetails();

                    // Only an exact match on the MT5 constant sets IsMT5; any other value, MT4
                    // included, clears it. UseManagerProtocol is set true in both branches.
                    if (Login_M.SelectedMTVersion.Equals(Utils.MTVersion_MT5))
                    {
                        Login_M.IsMT5 = true;
                        Login_M.UseManagerProtocol = true;
                    }
                    else
                    {
                        Login_M.IsMT5 = false;
                        Login_M.UseManagerProtocol = true;
                    }                    
                }
                else if (e.PropertyName.Equals("ServerName"))
                {
                    if (Login_M.ServerName.Contains(":"))
                    {
                        //grab substring up to ":" as this is IP
                        int indexOfColon = Login_M.ServerName.IndexOf(":");
                        string ipString = Login_M.ServerName.Substring(0, indexOfColon);

                        //grab the right side as server port
                        string portString = Login_M.ServerName.Substring(Login_M.ServerName.IndexOf(":") + 1, Login_M.ServerName.Length - indexOfColon - 1);

                        //set the values
                        Login_M.ServerIPAddress = ipString;                        

                        //if the portString is an Int, set it, else, set port to 0 for check later
                        int portInt = 0;
                        if (Int32.TryParse(portString, out portInt))
                        {
                            Login_M.ServerPort = portInt;
                        }
                        else
                        {
                            Login_M.ServerPort = 0;
                        }
                    }
                    else
                    {
                        // Without a colon, IP and port are both reset so that values parsed from
                        // earlier text are not kept; LoginAction then reports the IP address as
                        // missing.
                        Login_M.ServerIPAddress = "";
                        Login_M.ServerPort = 0;
                    }

                    //set the default per MT version
                    if (Login_M.SelectedMTVersion.Equals(Utils.MTVersion_MT4))
                    {
                        // Any version other than MT4 is stored in the MT5 slot. The raw text is
                        // saved, not the split parts, even when the port failed to parse.
                        Settings.Default.DefaultServerMT4 = Login_M.ServerName;
                    }
                    else
                    {
                        Settings.Default.DefaultServerMT5 = Login_M.ServerName;
                    }
                    Settings.Default.Save();
                }
                else if (e.PropertyName.Equals("LoginName"))
                {
                    int loginInt = 0;
                    // Int32.TryParse sets loginInt to 0 on failure. Non-numeric text, or a number
                    // beyond the Int32 range, therefore gives LoginInt 0, which LoginAction
                    // rejects, and also saves 0 as that version's default login.
                    if (Int32.TryParse(Login_M.LoginName, out loginInt))
                    {
                        Login_M.LoginInt = loginInt;
                    }
                    else
                    {
                        Login_M.LoginInt = 0;
                    }

                    //set the default per MT version
                    if (Login_M.SelectedMTVersion.Equals(Utils.MTVersion_MT4))
                    {
                        Settings.Default.DefaultLoginMT4 = loginInt;
                    }
                    else
                    {
                        Settings.Default.DefaultLoginMT5 = loginInt;
                    }
                    Settings.Default.Save();
                }                
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        /// <summary>
        /// SelectedMTVersion must be set before this runs, because its Equals call needs a value.
        /// The saved login is an integer, so a stored 0 comes back as the text "0".
        /// </summary>
        public void PopulateLoginDetails()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (Login_M.SelectedMTVersion.Equals(Utils.MTVersion_MT4))
                {
                    Login_M.ServerName = Settings.Default.DefaultServerMT4;
                    Login_M.LoginName = Settings.Default.DefaultLoginMT4.ToString();
                }
                else
                {
                    Login_M.ServerName = Settings.Default.DefaultServerMT5;
                    Login_M.LoginName = Settings.Default.DefaultLoginMT5.ToString();
                }
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        /// <summary>
        /// Adds both versions without checking what is already present; SetupOnFirstRun calls it
        /// once.
        /// </summary>
        public void PopulateMTVersions()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                Login_M.MTVersions.Add(Utils.MTVersion_MT4);
                Login_M.MTVersions.Add(Utils.MTVersion_MT5);
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }            
        }

        public void SelectMTVersion()
        {
            Logger.Log.Trace("Entering...");

            try
            {
                if (Login_M.MTVersions.Count > 0)
                {
                    // The saved default is used only if its upper-cased form is in the list.
                    // Otherwise the first entry, which is MT4 as PopulateMTVersions fills it, is
                    // chosen, and this covers an unknown saved value.
                    if (Login_M.MTVersions.Contains(Settings.Default.DefaultMTVersion.ToUpper()))
                    {
                        Login_M.SelectedMTVersion = Settings.Default.DefaultMTVersion;
                    }
                    else
                    {
                        Login_M.SelectedMTVersion = Login_M.MTVersions[0];
                    }
                }
                else
                {                    
                    Login_M.LogError(TM.Tr("NO3", "No MetaTrader versions found."));
                }
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }

        //commands
        #region LoginCommand
        public ICommand LoginCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand around LoginAction.
                return new RelayCommand(new Action<object>(LoginAction));
            }
        }
        /// <summary>
        /// Checks run in a fixed order (password, IP address, port, login), and only the first
        /// failing one is reported, so a fully blank form shows just the password message. Port and
        /// login are the values the property handler already parsed and must be non-zero; the IP
        /// needs only to be non-empty.
        /// </summary>
        public void LoginAction(object obj)
        {
            Logger.Log.Trace("Entering...");

            try
            {
                //check password, IP address, port and login are all provided
                if (!Login_M.Password.Equals(""))
                {
                    if (!Login_M.ServerIPAddress.Equals(""))
                    {
                        if (!Login_M.ServerPort.Equals(0))
                        {                           
                            if (!Login_M.LoginInt.Equals(0))
                            {
                                // With no TryLogin subscriber, a form that passes every check
                                // produces no call and no message.
                                if (TryLogin != null)
                                {
                                    TryLogin(this, new LoginEventArgs(Login_M.SelectedMTVersion, Login_M.ServerName, Login_M.ServerIPAddress, Login_M.ServerPort, Login_M.LoginInt, 
                                        Login_M.Password, Login_M.UseManagerProtocol));
                                }
                            }
                            else
                            {
                                Login_M.LogError(TM.Tr("LOG13", "Login is required and must be numeric."));
                            }
                        }
                        else
                        {
                            Login_M.LogError(TM.Tr("POR1", "Port is required, must be numeric and greater than 0. Format: IPAddress:Port (E.g. 1.2.3.4:123)."));
                        }
                    }
                    else
                    {
                        Login_M.LogError(TM.Tr("IP3", "IP Address and Port are required. Format: IPAddress:Port (E.g. 1.2.3.4:123)."));
                    }
                }
                else
                {
                    Login_M.LogError(TM.Tr("PAS3", "Password is required."));
                }
            }
            catch (Exception ex)
            {
                Login_M.LogError(ex);
            }
        }
        #endregion
        
    }
}
