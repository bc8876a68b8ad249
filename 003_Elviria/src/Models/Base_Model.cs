using System;
using System.ComponentModel;
using Elviria.Resources;

namespace Elviria.Models
{
    /// <summary>
    /// Base of the models: GUIErrorLogger's error reporting (LogError, NotifyError) plus property
    /// change notification. Setters call this.MutateVerbose(ref field, value, RaisePropertyChanged()),
    /// which raises PropertyChanged only when the value changes.
    /// </summary>
    public class Base_Model : GUIErrorLogger, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The raiser handed to MutateVerbose; it can also be invoked directly to announce a
        /// property that is derived from others.
        /// </summary>
        protected Action<PropertyChangedEventArgs> RaisePropertyChanged()
        {
            return args => PropertyChanged?.Invoke(this, args);
        }
    }
}
