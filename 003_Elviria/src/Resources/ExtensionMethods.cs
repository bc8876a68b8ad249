/*
 * Supplies the shared setter for notifying properties: it stores the new value and raises a
 * notification with the caller's property name, but only when the value actually changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;

namespace Elviria.Resources
{
    public static class ExtensionMethods
    {
        public static void MutateVerbose<TField>(
            this INotifyPropertyChanged instance, ref TField field, TField newValue, Action<PropertyChangedEventArgs> raise, [CallerMemberName]string propertyName = null)
        {
            if (EqualityComparer<TField>.Default.Equals(field, newValue)) return;
            field = newValue;
            raise?.Invoke(new PropertyChangedEventArgs(propertyName));
        }
    }
}
