// Stand-in for MaterialDesignThemes' DialogClosingEventArgs and its handler type (library not served here); written from the calls of 003_Elviria.
using System;

namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    /// <summary>Passed to the handler given to DialogHost.Show when that dialog closes.</summary>
    public class DialogClosingEventArgs : EventArgs
    {
        public DialogClosingEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        /// <summary>The parameter given to CloseDialogCommand, i.e. the dialog's result.</summary>
        public object Parameter { get; }
    }
}
