using System.Collections.Generic;
using System.Windows;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// Shows the message box an <see cref="IMessageBoxInfo"/> describes.
    /// </summary>
    public static class CommonMessageBox
    {
        /// <summary>
        /// Shows the message box the table gives for the type over the owner; a type the table lacks shows nothing.
        /// </summary>
        /// <param name="message">A text put into the message; null for none.</param>
        /// <returns>The button the box was closed with (None when nothing was shown).</returns>
        public static MessageBoxReturnType Show<T>(IReadOnlyDictionary<T, IMessageBoxInfo> table, T messageBoxType, string message, Window owner)
        {
            if (table == null || !table.TryGetValue(messageBoxType, out var info) || info == null)
            {
                CrossModelHandler.TraceLog($"{messageBoxType} is not in the message box table");
                return MessageBoxReturnType.None;
            }

            return Show(info, message, owner);
        }

        /// <summary>
        /// Shows the message box over the owner and returns the button it was closed with.
        /// </summary>
        /// <param name="message">A text put into the message at "{0}" (after it when it has none); null for none.</param>
        public static MessageBoxReturnType Show(IMessageBoxInfo info, string message, Window owner)
        {
            var text = info.Message;
            if (message != null)
            {
                text = text.Contains("{0}") ? string.Format(text, message) : text + "\n" + message;
            }

            var result = owner != null
                ? System.Windows.MessageBox.Show(owner, text, info.Caption, info.Button, info.Image)
                : System.Windows.MessageBox.Show(text, info.Caption, info.Button, info.Image);
            switch (result)
            {
                case MessageBoxResult.OK:
                    return MessageBoxReturnType.OK;
                case MessageBoxResult.Cancel:
                    return MessageBoxReturnType.Cancel;
                case MessageBoxResult.Yes:
                    return MessageBoxReturnType.Yes;
                case MessageBoxResult.No:
                    return MessageBoxReturnType.No;
                default:
                    return MessageBoxReturnType.None;
            }
        }
    }
}
