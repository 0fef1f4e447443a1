using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.IUseCases;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The initial-setup screens' use case over the core's initial setup (the printer's guided setup).
    /// </summary>
    public class MSetupInitialSetupUseCase : AppUseCaseBase, IMSetupInitialSetupUseCase
    {
        private readonly IInitialSetupUseCase initialSetupUseCase;

        public MSetupInitialSetupUseCase(object useCase)
            : base(useCase)
        {
            this.initialSetupUseCase = useCase as IInitialSetupUseCase;
            this.initialSetupUseCase?.Initialize(MSetupCoreHandlers.DLSrcDstMakeHandler, MSetupCoreHandlers.GetApplicationUniqueInfoHandler);
        }

        /// <summary>
        /// Starts the guided setup with the printer; Failure when it cannot start.
        /// </summary>
        public ViewProcessResult StartSmartGS() => this.initialSetupUseCase.StartSmartGS() ? ViewProcessResult.Success : ViewProcessResult.Failure;
    }
}
