using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.MSetup.WPF.App.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.View.Properties
{
    /// <summary>
    /// Constants of the view layer; the application's constants class implements it.
    /// </summary>
    public interface IViewConstants
    {
    }

    /// <summary>
    /// Tables of the view layer; the application's dictionaries class implements it.
    /// </summary>
    public interface IViewDictionaries
    {
        /// <summary>
        /// Popup type to the type of its view.
        /// </summary>
        IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary { get; }

        /// <summary>
        /// Message box type to its texts, buttons and image.
        /// </summary>
        IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary { get; }
    }

    /// <summary>
    /// Holds the constants of the view layer, assigned once at startup.
    /// </summary>
    public static class ViewConstants
    {
        public static IViewConstants Constants { get; set; }
    }

    /// <summary>
    /// Holds the settings of the view layer, assigned once at startup.
    /// </summary>
    public static class ViewSettings
    {
        public static IViewSettings Settings { get; set; }
    }

    /// <summary>
    /// Holds the tables of the view layer, assigned once at startup; each table is null until then.
    /// </summary>
    public static class ViewDictionaries
    {
        public static IViewDictionaries Dictionaries { get; set; }

        internal static IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary => Dictionaries?.MessageBoxTypeInfoDictonary;
    }
}
