using Elviria.Resources;

namespace Elviria.Models
{
    /// <summary>
    /// What the Ok, YesNo and Progress dialogs show: title, message, optional input, the text and
    /// state of the cancel/No button with its countdown, the progress bar, and whether the user
    /// confirmed.
    /// </summary>
    public class Dialog_TitleMessage : Base_Model
    {
        #region Properties

        public string Title
        {
            get => _Title;
            set => this.MutateVerbose(ref _Title, value, RaisePropertyChanged());
        }

        public string Message
        {
            get => _Message;
            set => this.MutateVerbose(ref _Message, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Text typed into the dialog; OK is refused while it is empty unless blanks are allowed.
        /// </summary>
        public string Input
        {
            get => _Input;
            set => this.MutateVerbose(ref _Input, value, RaisePropertyChanged());
        }

        /// <summary>
        /// True after OK/Yes, false after Cancel/No.
        /// </summary>
        public bool YesOKClicked
        {
            get => _YesOKClicked;
            set => this.MutateVerbose(ref _YesOKClicked, value, RaisePropertyChanged());
        }

        public string CancelButtonText
        {
            get => _CancelButtonText;
            set => this.MutateVerbose(ref _CancelButtonText, value, RaisePropertyChanged());
        }

        /// <summary>
        /// Seconds left on the dialog's countdown, shown on the cancel/No button.
        /// </summary>
        public int CancelCount
        {
            get => _CancelCount;
            set => this.MutateVerbose(ref _CancelCount, value, RaisePropertyChanged());
        }

        public bool EnableCancel
        {
            get => _EnableCancel;
            set => this.MutateVerbose(ref _EnableCancel, value, RaisePropertyChanged());
        }

        public bool ProgressBarVisibility
        {
            get => _ProgressBarVisibility;
            set => this.MutateVerbose(ref _ProgressBarVisibility, value, RaisePropertyChanged());
        }

        public int ProgressMax
        {
            get => _ProgressMax;
            set => this.MutateVerbose(ref _ProgressMax, value, RaisePropertyChanged());
        }

        public int ProgressValue
        {
            get => _ProgressValue;
            set => this.MutateVerbose(ref _ProgressValue, value, RaisePropertyChanged());
        }

        #endregion Properties

        #region Fields

        private string _Title = "";
        private string _Message = "";
        private string _Input = "";
        private bool _YesOKClicked;
        private string _CancelButtonText = "";
        private int _CancelCount;
        private bool _EnableCancel = true;
        private bool _ProgressBarVisibility;
        private int _ProgressMax = 100;
        private int _ProgressValue;

        #endregion Fields
    }
}
