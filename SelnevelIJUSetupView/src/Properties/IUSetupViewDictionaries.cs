using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.MSetup.WPF.View.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.View.Properties
{
    /// <summary>
    /// Tables of the USetup view layer; the application's dictionaries class implements it.
    /// </summary>
    public interface IUSetupViewDictionaries : IViewDictionaries
    {
        /// <summary>
        /// USetup popup type to the type of its view.
        /// </summary>
        IReadOnlyDictionary<USetupPopupType, Type> USetupPopupTypeDictionary { get; }

        /// <summary>
        /// USetup message box type to its texts, buttons and image.
        /// </summary>
        IReadOnlyDictionary<USetupMessageBoxType, IMessageBoxInfo> USetupMessageBoxTypeInfoDictonary { get; }
    }
}
