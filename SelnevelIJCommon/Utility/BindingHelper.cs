using System.Collections.Generic;
using System.ComponentModel;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// Property setters of bindable objects.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Sets the field and, when the value changed, raises PropertyChanged for the property; true when it changed.
        /// </summary>
        public static bool SetProperty<T>(ref T field, T value, PropertyChangedEventHandler handler, object sender, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
