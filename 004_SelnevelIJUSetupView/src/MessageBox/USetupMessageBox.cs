using System.Windows;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.View.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.View.MessageBox
{
    /// <summary>
    /// Shows the message boxes of the USetup layer, as the view layer's table describes them.
    /// </summary>
    public static class USetupMessageBox
    {
        /// <summary>
        /// Shows the message box of the type over the owner; a type the table lacks shows nothing.
        /// </summary>
        /// <param name="message">A text put into the message; null for none.</param>
        /// <returns>The button the box was closed with (None when nothing was shown).</returns>
        public static MessageBoxReturnType Show(USetupMessageBoxType messageBoxType, string message, Window owner)
        {
            var dictionary = USetupViewDictionaries.USetupMessageBoxTypeInfoDictonary;
            if (dictionary == null || !dictionary.TryGetValue(messageBoxType, out var info) || info == null)
            {
                CrossModelHandler.TraceLog($"{messageBoxType} is not in the message box table");
                return MessageBoxReturnType.None;
            }

            return CommonMessageBox.Show(info, message, owner);
        }
    }
}
