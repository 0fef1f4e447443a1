using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel
{
    /// <summary>
    /// What the window uses of a screen's view model.
    /// </summary>
    public interface IViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Whether a popup is shown over the screen.
        /// </summary>
        bool IsPopupShow { get; set; }

        /// <summary>
        /// Whether going back passes over this screen.
        /// </summary>
        SkipBackState SkipBackState { get; }

        /// <summary>
        /// The window's exit button state while this screen is shown.
        /// </summary>
        ExitButtonState ExitButtonState { get; }

        /// <summary>
        /// Runs once the screen is shown: the startup process, then what the screen does after it.
        /// </summary>
        Task OnNavigatedAsync();
    }
}
