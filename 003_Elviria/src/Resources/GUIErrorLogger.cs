/*
 * Logs errors through the shared logger and, when asked, forwards a message to NotifyError
 * subscribers for display. For an exception, the full exception is logged, while subscribers get
 * the message chosen by FindInnerException.
 */
using System;
using Utils = Elviria.Resources.Utils;

namespace Elviria.Resources
{
    public class GUIErrorLogger
    {
        public event Utils.SingleStringEventHandler NotifyError;

        public void LogError(string errorMessage, bool showMsgBox = false)
        {
            Logger.Log.Error(errorMessage);

            if (showMsgBox)
                NotifyError?.Invoke(this, new Utils.SingleStringEventArgs(errorMessage));
        }

        public void LogError(Exception exception, bool showMsgBox = false)
        {
            Logger.Log.Error(exception);

            // This is computed even when no notification is sent. For example, an outer message
            // mentioning the inner exception, when an inner one exists, yields the inner message.
            string Err = FindInnerException(exception);

            if (showMsgBox)
                NotifyError?.Invoke(this, new Utils.SingleStringEventArgs(Err));
        }

        /// <summary>
        /// Follows the chain while a message points to an inner exception and there is one.
        /// </summary>
        public string FindInnerException(Exception error)
        {
            if (error.Message.Contains("inner exception") && error.InnerException != null)
                return (FindInnerException(error.InnerException));
            else
                return error.Message;
        }
    }
}
