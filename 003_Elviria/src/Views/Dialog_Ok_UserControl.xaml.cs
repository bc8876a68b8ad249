/*
 * Code-behind for a single-button dialog. It creates its own Dialog_TitleMessage_ViewModel and
 * makes it the DataContext, so the XAML binds to that model and its commands, and on load it moves
 * keyboard focus to the main grid.
 */
using Elviria.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for dialog_ok_usercontrol.xaml
    /// </summary>
    public partial class Dialog_Ok_UserControl : UserControl
    {
        public Dialog_TitleMessage_ViewModel Dialog_TitleMessage_ViewModel { get; set; } = new Dialog_TitleMessage_ViewModel();
        public Dialog_Ok_UserControl()
        {
            InitializeComponent();
            this.DataContext = Dialog_TitleMessage_ViewModel;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(Dialog_Ok_MainGrid);
        }
    }
}
