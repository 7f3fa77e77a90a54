/*
 * Gives INotifyPropertyChanged types a setter helper that assigns the field and calls the raise
 * callback with the caller's property name, but only when the value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PriroBex.Common
{
    public static class NotifyPropertyChangedExtension
    {
        public static void MutateVerbose<TField>(this INotifyPropertyChanged instance, ref TField field, TField newValue, Action<PropertyChangedEventArgs> raise, [CallerMemberName] string propertyName = null)
        {
            // Equal values, including two nulls, return before assigning, so no change
            // notification is sent for a no-op set.
            if (EqualityComparer<TField>.Default.Equals(field, newValue)) return;
            field = newValue;
            if (raise != null)
                raise(new PropertyChangedEventArgs(propertyName));
        }
    }
}
