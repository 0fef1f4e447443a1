using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.AppModel.Factories
{
    /// <summary>
    /// Creates the application's use cases from its type tables: for an app use case type, the core use case
    /// it wraps, that use case's services and each service's DLL wrappers; keeps each app use case once.
    /// </summary>
    public class AppUseCaseFactory
    {
        private readonly IReadOnlyDictionary<Type, Type> useCaseTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary;

        /// <param name="useCaseTypeDictionary">App use case type to the core use case type it wraps.</param>
        /// <param name="useCaseServiceTypeDictionary">Core use case type to its service types.</param>
        /// <param name="serviceDllWrapperTypeDictionary">Service type to its DLL wrapper types, in the order the service looks for them.</param>
        /// <param name="dllWrapperArgsDictionary">DLL wrapper type to its constructor arguments (none when absent).</param>
        public AppUseCaseFactory(IReadOnlyDictionary<Type, Type> useCaseTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
        {
            this.useCaseTypeDictionary = useCaseTypeDictionary;
            this.useCaseServiceTypeDictionary = useCaseServiceTypeDictionary;
            this.serviceDllWrapperTypeDictionary = serviceDllWrapperTypeDictionary;
            this.dllWrapperArgsDictionary = dllWrapperArgsDictionary;
        }

        /// <summary>
        /// The app use cases created so far.
        /// </summary>
        public List<object> AppUseCaseList { get; } = new List<object>();

        /// <summary>
        /// The app use case of the given type (a key of the use case table), created on the first request
        /// over a new core use case; fits the view-model factory's use-case provider.
        /// </summary>
        public object GetAppUseCase(Type appUseCaseType)
        {
            lock (this.AppUseCaseList)
            {
                var appUseCase = this.AppUseCaseList.FirstOrDefault(useCase => useCase.GetType() == appUseCaseType);
                if (appUseCase == null)
                {
                    appUseCase = this.CreateInstance(appUseCaseType, this.CreateUseCase(this.useCaseTypeDictionary[appUseCaseType]));
                    this.AppUseCaseList.Add(appUseCase);
                }

                return appUseCase;
            }
        }

        /// <summary>
        /// A new core use case with new services of the table and their DLL wrappers.
        /// </summary>
        public object CreateUseCase(Type useCaseType)
        {
            var serviceList = this.GetTypes(this.useCaseServiceTypeDictionary, useCaseType).Select(this.CreateService).ToList();
            return Activator.CreateInstance(useCaseType, serviceList);
        }

        /// <summary>
        /// Forgets the app use cases held (derived factories end them first).
        /// </summary>
        public virtual void Cleanup()
        {
            this.AppUseCaseList.Clear();
        }

        /// <summary>
        /// Creates the app use case over its core use case.
        /// </summary>
        public virtual object CreateInstance(Type appUseCaseType, object useCase)
        {
            return Activator.CreateInstance(appUseCaseType, useCase);
        }

        private object CreateService(Type serviceType)
        {
            var dllWrapperList = this.GetTypes(this.serviceDllWrapperTypeDictionary, serviceType)
                .Select(wrapperType => Activator.CreateInstance(wrapperType,
                    this.dllWrapperArgsDictionary.TryGetValue(wrapperType, out var args) ? args.ToArray() : new object[0]))
                .ToList();
            return Activator.CreateInstance(serviceType, dllWrapperList);
        }

        private IEnumerable<Type> GetTypes(IReadOnlyDictionary<Type, IEnumerable<Type>> dictionary, Type key)
        {
            return dictionary.TryGetValue(key, out var types) && types != null ? types : Enumerable.Empty<Type>();
        }
    }
}
