using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// Tables of the USetup view-model layer; the application's dictionaries class implements it.
    /// </summary>
    public interface IUSetupViewModelDictionaries : IViewModelDictionaries
    {
        /// <summary>
        /// View model names, popup and message box types to their screen IDs.
        /// </summary>
        IReadOnlyDictionary<string, string> AllScreenIdDictionary { get; }
    }
}
