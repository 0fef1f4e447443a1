using System.Windows;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.View.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.View.MessageBox
{
    /// <summary>
    /// Shows the message boxes of the MSetup layer, as the view layer's table describes them.
    /// </summary>
    public static class MSetupMessageBox
    {
        /// <summary>
        /// Shows the message box of the type over the owner; a type the table lacks shows nothing.
        /// </summary>
        /// <param name="message">A text put into the message; null for none.</param>
        /// <returns>The button the box was closed with (None when nothing was shown).</returns>
        public static MessageBoxReturnType Show(MessageBoxType messageBoxType, string message, Window owner)
        {
            return CommonMessageBox.Show(ViewDictionaries.MessageBoxTypeInfoDictonary, messageBoxType, message, owner);
        }
    }
}
