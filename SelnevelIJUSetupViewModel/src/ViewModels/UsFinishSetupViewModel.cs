/*
 * Final page of the setup. Constructing it sends the setup-success event. Its Next command creates
 * all shortcuts, saves the URL unless the end screen type is EndScreenNoChangeStyle, and then
 * closes the window.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// US Finish Setup viewmodel
    /// </summary>
    public class UsFinishSetupViewModel : USetupViewModelBase
    {
        /// <summary>
        /// Gets readonly Addon Preparation UseCase
        /// </summary>
        private readonly IUSetupAddonPreparationUseCase addonPreparationUseCase;

        /// <summary>
        /// Gets readonly UsDriver Setup UseCase
        /// </summary>
        private readonly IUSetupDriverSetupUseCase driverSetupUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsFinishSetupViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation value</param>
        public UsFinishSetupViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            // Both use cases are obtained before any command is registered, because the Next
            // command closure reads addonPreparationUseCase.
            this.addonPreparationUseCase = this.ExtractAppUseCase<IUSetupAddonPreparationUseCase>();
            this.driverSetupUseCase = this.ExtractAppUseCase<IUSetupDriverSetupUseCase>();
            // Sent from the constructor, so the event fires each time this view model is created,
            // before the user presses anything.
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_setupsuccess);

            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    this.addonPreparationUseCase.CreateAllShortcut();

                    // Example: EndScreen equal to EndScreenNoChangeStyle skips the save, and any
                    // other value saves the URL before closing.
                    if (this.addonPreparationUseCase.EndScreen != EndScreenType.EndScreenNoChangeStyle)
                    {
                        this.addonPreparationUseCase.SaveUrlToOnlyStorage();
                    }

                    // Closing comes last, so the shortcuts and the saved URL are written before
                    // the window goes away.
                    this.CloseWindow();
                },
                nameof(this.NextButtonCommand),
                ViewCommandType.IdleOrClose);
        }

        /// <summary>
        /// Gets or sets NextButtonCommand
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }
    }
}
