using System;
using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// The setup's use case each USetup use case wraps (the use-case factory's second table).
    /// </summary>
    internal partial class AppDictionaries
    {
        /// <summary>
        /// USetup use case to the MSetup use case it wraps, both over the same core use case.
        /// </summary>
        internal static IReadOnlyDictionary<Type, Type> BaseMsUseCaseTypeDictionary { get; } = new Dictionary<Type, Type>()
        {
            { typeof(USetupConnectionUseCase), typeof(MSetupConnectionUseCase) },
            { typeof(USetupOnlineProcessUseCase), typeof(MSetupOnlineProcessUseCase) },
            { typeof(USetupMyPreparationUseCase), typeof(MSetupMyPreparationUseCase) },
            { typeof(USetupAddonPreparationUseCase), typeof(MSetupAddonPreparationUseCase) },
            { typeof(USetupDriverSetupUseCase), typeof(MSetupDriverSetupUseCase) },
        };
    }
}
