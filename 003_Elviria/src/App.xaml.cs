using System.Windows;
using Elviria.Views;

namespace Elviria
{
    /// <summary>
    /// Start of the program: opens the main window, MAM_View, which builds its view model and
    /// shows the login view. Closing that window ends the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MAM_View().Show();
        }
    }
}
