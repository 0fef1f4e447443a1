using System.Windows;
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
            return CommonMessageBox.Show(USetupViewDictionaries.USetupMessageBoxTypeInfoDictonary, messageBoxType, message, owner);
        }
    }
}
