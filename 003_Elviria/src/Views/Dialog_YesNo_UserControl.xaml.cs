/*
 * Code-behind for a Yes/No dialog bound to a new Dialog_TitleMessage_ViewModel, whose cancel
 * button starts out reading a translated No. DisplayTimeout stores a count and appends it to that
 * label. On load, keyboard focus moves to the main grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elviria.ViewModels;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for dialog_yesno_usercontrol.xaml
    /// </summary>
    public partial class Dialog_YesNo_UserControl : UserControl
    {
        public Dialog_TitleMessage_ViewModel Dialog_TitleMessage_ViewModel { get; set; } = new Dialog_TitleMessage_ViewModel();

        public Dialog_YesNo_UserControl()
        {
            InitializeComponent();
            this.DataContext = Dialog_TitleMessage_ViewModel;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = TranslateMe.TM.Tr("NO7", "No");
        }

        public int DisplayTimeout
        {
            get
            {
                return Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount;
            }
            set
            {
                // Negative values are ignored. Example: setting 10 labels the button "No (10)"
                // using the translated word. Zero only shows "No (0)" and, unlike the progress
                // dialog, changes no enabled state.
                if (value >= 0)
                {
                    Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount = value;
                    Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = TranslateMe.TM.Tr("NO7", "No") + " (" + Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount.ToString() + ")";
                }
            }
        }

        private void Dialog_YesNo_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(Dialog_YesNo_MainGrid);
        }
    }
}
