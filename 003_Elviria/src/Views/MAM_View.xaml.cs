/*
 * Main window of the application. It builds the MAM_ViewModel, subscribes to its NotifyError,
 * DataReceived and ClearPassword events, sets it as DataContext, loads the window icon and banner
 * image from the application folder, and finally calls SetupOnFirstRun. Messages from the view
 * model appear in a snackbar that keeps each one for five seconds. Error messages get a translated
 * Error prefix and are queued through the application dispatcher at Background priority. Missing
 * files and exceptions during loading are logged through the model instead of thrown.
 */
using Elviria.ViewModels;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Elviria.Resources;
using static Elviria.Resources.Logger;

namespace Elviria.Views
{
    /// <summary>
    /// Interaction logic for mam_view.xaml
    /// </summary>
    public partial class MAM_View : System.Windows.Window
    {
        public MAM_ViewModel MAM_VM { get; set; }

        public MAM_View()
        {
            InitializeComponent();
            MainSnackbar.MessageQueue = new MaterialDesignThemes.Wpf.SnackbarMessageQueue(TimeSpan.FromMilliseconds(5000));
            // The view model has to exist before LoadIcon and LoadApplicationImage run, because
            // both log through MAM_VM.MAM_M and the image loader writes into its login and main
            // controls. SetupOnFirstRun runs last, after every handler is attached.
            MAM_VM = new MAM_ViewModel();
            MAM_VM.NotifyError += NotifyErrorNow;
            MAM_VM.DataReceived += MAM_VM_DataReceived;
            MAM_VM.ClearPassword += MAM_VM_ClearPassword;
            this.DataContext = MAM_VM;
            LoadIcon();
            LoadApplicationImage();
            MAM_VM.SetupOnFirstRun();
        }

        private void LoadIcon()
        {
            Log.Trace("Entering...");
            try
            {
                System.Uri iconUri = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationIcon.ico"));
                // A missing icon file is logged, and the window keeps its default icon.
                if (!iconUri.OriginalString.Equals(""))
                {
                    if (File.Exists(iconUri.OriginalString))
                        Icon = BitmapFrame.Create(iconUri);
                    else
                        MAM_VM.MAM_M.LogError("Icon not found at: " + iconUri.OriginalString, true);
                }
                else
                    MAM_VM.MAM_M.LogError("Icon URI is blank.", true);
            }
            catch (Exception e)
            {
                MAM_VM.MAM_M.LogError(e, true);
            }
        }

        private void LoadApplicationImage()
        {
            Log.Trace("Entering...");
            try
            {
                string applicationImageSourceString = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationImage_185x65.png");
                if (File.Exists(applicationImageSourceString))
                {
                    FileInfo fi = new FileInfo(applicationImageSourceString);
                    // An empty file is handled like a missing one: both image slots get height 0
                    // so they take no space. Otherwise both slots show the same image at 65 pixels
                    // high.
                    if (fi.Length > 0)
                    {
                        MAM_VM.MAM_M.Login_UserControl.ApplicationImage.Height = 65;
                        MAM_VM.MAM_M.Login_UserControl.ApplicationImage.Source = (ImageSource)new ImageSourceConverter().ConvertFromString(applicationImageSourceString);
                        MAM_VM.MAM_M.Main_UserControl.ApplicationImage.Height = 65;
                        MAM_VM.MAM_M.Main_UserControl.ApplicationImage.Source = (ImageSource)new ImageSourceConverter().ConvertFromString(applicationImageSourceString);
                    }
                    else
                    {
                        MAM_VM.MAM_M.Main_UserControl.ApplicationImage.Height = 0;
                        MAM_VM.MAM_M.Login_UserControl.ApplicationImage.Height = 0;
                    }
                }
                else
                {
                    MAM_VM.MAM_M.Main_UserControl.ApplicationImage.Height = 0;
                    MAM_VM.MAM_M.Login_UserControl.ApplicationImage.Height = 0;
                }
            }
            catch (Exception e)
            {
                MAM_VM.MAM_M.LogError(e, true);
            }
        }

        private void MAM_VM_ClearPassword(object sender, EventArgs e)
        {
            // Both the model's copy and the PasswordBox are cleared, because the login view copies
            // the box into the model only on key release.
            MAM_VM.MAM_M.Login_UserControl.Login_VM.Login_M.Password = "";
            MAM_VM.MAM_M.Login_UserControl.PasswordBox.Clear();
        }

        private void MAM_VM_DataReceived(object sender, Elviria.Resources.Utils.SingleStringEventArgs args)
        {
            MainSnackbar.MessageQueue.Enqueue(args.str);
        }

        private void NotifyErrorNow(object sender, Elviria.Resources.Utils.SingleStringEventArgs args)
        {
            // Invoke runs the enqueue on the UI thread, so this handler works even when the event
            // is raised from another thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MainSnackbar.MessageQueue.Enqueue(TranslateMe.TM.Tr("ERR2", "Error") + ": " + args.str);
            }), DispatcherPriority.Background);
        }
    }
}
