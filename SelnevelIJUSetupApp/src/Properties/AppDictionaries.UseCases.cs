using System;
using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;
using Selnevel.IJ.Setup.UseCase.AddonPreparation;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.IJ.Setup.UseCase.InitialSetup;
using Selnevel.IJ.Setup.UseCase.MyPreparation;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// The app use cases and the core use case each wraps (the use-case factory's first table).
    /// </summary>
    internal partial class AppDictionaries
    {
        /// <summary>
        /// App use case to its core use case.
        /// </summary>
        internal static IReadOnlyDictionary<Type, Type> USetupUseCaseTypeDictionary { get; } = new Dictionary<Type, Type>()
        {
            { typeof(USetupConnectionUseCase), typeof(ConnectionUseCase) },
            { typeof(USetupOnlineProcessUseCase), typeof(OnlineProcessUseCase) },
            { typeof(USetupMyPreparationUseCase), typeof(MyPreparationUseCase) },
            { typeof(USetupAddonPreparationUseCase), typeof(AddonPreparationUseCase) },
            { typeof(USetupDriverSetupUseCase), typeof(DriverSetupUseCase) },
            { typeof(MSetupInitialSetupUseCase), typeof(InitialSetupUseCase) },
        };
    }
}
