/*
 * Backs a MaterialDesign dialog. It holds the Dialog_TitleMessage model that the view binds to,
 * and it exposes OK and Cancel commands. Each command stores which button was pressed in
 * YesOKClicked and closes the open DialogHost with true or false. Callers read YesOKClicked and
 * Input from the model after the dialog closes, and errors raised while closing are logged through
 * the model instead of thrown.
 */
using System;
using Elviria.Models;
using Elviria.Resources;
using MaterialDesignThemes.Wpf;
using System.Windows.Input;

namespace Elviria.ViewModels
{
    public class Dialog_TitleMessage_ViewModel
    {
        Dialog_TitleMessage _Dialog_TitleMessage = new Dialog_TitleMessage();
        public Dialog_TitleMessage Dialog_TitleMessage
        {
            get { return _Dialog_TitleMessage; }
            set { _Dialog_TitleMessage = value; }
        }

        /// <summary>
        /// When false, OK does nothing while Input is the empty string, so the dialog stays open
        /// until text is entered; a null Input still passes because null is not equal to "".
        /// </summary>
        public bool AllowBlank { get; set; } = true;


        #region OK/Cancel Button

        public ICommand OKCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(OKAction));
            }
        }

        public void OKAction(object obj)
        {
            try
            {
                if (AllowBlank || Dialog_TitleMessage.Input != "")
                {
                    Dialog_TitleMessage.YesOKClicked = true;
                    DialogHost.CloseDialogCommand.Execute(true, null);
                }
            }
            catch (Exception e)
            {
                Dialog_TitleMessage.LogError(e);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(CancelAction));
            }
        }

        public void CancelAction(object obj)
        {
            try
            {
                Dialog_TitleMessage.YesOKClicked = false;
                DialogHost.CloseDialogCommand.Execute(false, null);
            }
            catch (Exception e)
            {
                Dialog_TitleMessage.LogError(e);
            }
        }
        #endregion
    }
}
