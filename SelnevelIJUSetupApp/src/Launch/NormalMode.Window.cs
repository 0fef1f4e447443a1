using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.USetup.View.Windows;

namespace Selnevel.IJ.USetup.App.Launch
{
    /// <summary>
    /// The wizard's main window (WPF), reached last in the /U run.
    /// </summary>
    internal partial class NormalMode
    {
        partial void ShowMainWindow(IViewModelFactory viewModelFactory)
        {
            var factory = this.UseCaseFactory;
            AppCloseProcessor.RegistProcess(() => factory.Cleanup());
            var window = new USetupMainWindow(viewModelFactory);
            window.Show();
            window.Navigate(FirstViewModelName);
        }
    }
}
