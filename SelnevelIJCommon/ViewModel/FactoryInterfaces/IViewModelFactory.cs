using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.Common.ViewModel.FactoryInterfaces
{
    /// <summary>
    /// Creates the view model and the route navigator of a screen, by the view model's name.
    /// </summary>
    public interface IViewModelFactory
    {
        /// <summary>
        /// Opens the screen's activity in the history and creates its view model with its use cases.
        /// </summary>
        IViewModelBase CreateViewModel(string viewModelName);

        /// <summary>
        /// The screen's route navigator, or null when its row names none.
        /// </summary>
        RouteNavigatorBase CreateRouteNavigator(string viewModelName);
    }
}
