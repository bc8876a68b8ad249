/*
 * Code-behind for a progress dialog whose cancel button stays disabled during a countdown. The
 * constructor binds a new Dialog_TitleMessage_ViewModel, sets the progress range from 0 to 100 and
 * picks a starting count from the isMT5 flag. DisplayTimeout writes each new count into the button
 * text and, once the count reaches zero, enables the button with a translated OK label.
 * UpdateState replaces the title, message and button text and hides the progress bar.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Elviria.ViewModels;
using Elviria.Resources;
using Elviria.Models;
using static Elviria.Resources.Logger;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for dialog_progress_usercontrol.xaml
    /// </summary>
    public partial class Dialog_Progress_UserControl : UserControl
    {
        /// <summary>
        /// Set once at construction; it chooses the starting count and decides whether
        /// DisplayTimeout shows the progress bar.
        /// </summary>
        private bool isMT5;
        private DispatcherTimer timer;

        public Dialog_TitleMessage_ViewModel Dialog_TitleMessage_ViewModel { get; set; } = new Dialog_TitleMessage_ViewModel();
        public Dialog_Progress_UserControl(bool isMT5 = false)
        {
            this.isMT5 = isMT5;
            InitializeComponent();
            this.DataContext = Dialog_TitleMessage_ViewModel;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressMax = 100;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressValue = 0;

            // These are the default counts before any DisplayTimeout write: 21 with isMT5, 180
            // otherwise.
            if (isMT5)
                Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount = 21;
            else
                Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount = 180;
        }

        /// <summary>
        /// Sets up a timeout, if no timeout within specified number of seconds, enable cancel
        /// </summary>
        public int DisplayTimeout {
            get {
                return Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount;
            }
            set {
                // Negative values are ignored and leave the count and the button unchanged.
                // Example: setting 5 stores 5, disables the button and labels it "5". Setting 0
                // stores 0, then replaces the label with the translated OK and enables the button.
                if (value >= 0)
                {
                    Log.DebugFormat("Setting value  {0}", value);
                    Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount = value;
                    Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.EnableCancel = false;
                    if (isMT5)
                        Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressBarVisibility = true;
                    Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelCount.ToString();
                    if (value == 0)
                    {
                        Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = TranslateMe.TM.Tr("OK1", "OK");
                        Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.EnableCancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Always returns true; enable defaults to true, so the button is usable unless the caller
        /// passes false.
        /// </summary>
        public bool UpdateState(string title, string message, string okButton, bool enable= true)
        {
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Title = title;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.Message = message;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.CancelButtonText = okButton;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.EnableCancel = enable;
            Dialog_TitleMessage_ViewModel.Dialog_TitleMessage.ProgressBarVisibility = false;
            return true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(Dialog_Ok_MainGrid);
        }
    }
}
