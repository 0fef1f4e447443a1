using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Factories
{
    /// <summary>
    /// Creates screens from the application's table: each view model type with the use case types
    /// it is given and the route navigator type that follows it.
    /// </summary>
    public class ViewModelFactory : IViewModelFactory
    {
        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary;

        private readonly IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypeDictionary;

        private readonly Func<Type, object> useCaseProvider;

        /// <param name="viewModelUseCaseTypeDictionary">View model type to the use case types it is given.</param>
        /// <param name="viewModelRouteNavigatorTypeDictionary">View model type to its route navigator type (null for none).</param>
        /// <param name="useCaseProvider">Gives the use case instance of a use case type.</param>
        public ViewModelFactory(IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary,
            IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypeDictionary,
            Func<Type, object> useCaseProvider)
        {
            this.viewModelUseCaseTypeDictionary = viewModelUseCaseTypeDictionary;
            this.viewModelRouteNavigatorTypeDictionary = viewModelRouteNavigatorTypeDictionary;
            this.useCaseProvider = useCaseProvider;
        }

        /// <summary>
        /// Opens the screen's activity in the history, then creates its view model with its use cases
        /// (the view model's constructor takes them as one object[]).
        /// </summary>
        public IViewModelBase CreateViewModel(string viewModelName)
        {
            var row = viewModelUseCaseTypeDictionary.FirstOrDefault(pair => pair.Key.Name == viewModelName);
            if (row.Key == null)
            {
                throw new ArgumentException($"No view model named {viewModelName} in the table", nameof(viewModelName));
            }

            var useCases = (row.Value ?? Enumerable.Empty<Type>()).Select(useCaseProvider).ToArray();
            ActivityHistory.Add(viewModelName);
            return (IViewModelBase)Activator.CreateInstance(row.Key, new object[] { useCases });
        }

        /// <summary>
        /// A new route navigator of the screen's row, or null when the row names none.
        /// </summary>
        public RouteNavigatorBase CreateRouteNavigator(string viewModelName)
        {
            var navigatorType = viewModelRouteNavigatorTypeDictionary.FirstOrDefault(pair => pair.Key.Name == viewModelName).Value;
            return navigatorType == null ? null : (RouteNavigatorBase)Activator.CreateInstance(navigatorType);
        }
    }
}
