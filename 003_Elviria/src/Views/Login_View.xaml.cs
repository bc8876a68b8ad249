/*
 * Code-behind for the login form; it binds a new Login_ViewModel as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elviria.ViewModels;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for login_view.xaml
    /// </summary>
    public partial class Login_View : UserControl
    {
        public Login_ViewModel Login_VM { get; set; } = new Login_ViewModel();

        public Login_View()
        {
            InitializeComponent();
            this.DataContext = Login_VM;
        }

        private void PasswordBox_KeyUp(object sender, KeyEventArgs e)
        {
            // The copy runs before the Enter check, so LoginAction sees the password including the
            // last keystroke; login is then invoked with a null argument.
            Login_VM.Login_M.Password = PasswordBox.Password;
            if (e.Key.Equals(Key.Enter) || e.Key.Equals(Key.Return))
                Login_VM.LoginAction(null);
        }
    }
}
