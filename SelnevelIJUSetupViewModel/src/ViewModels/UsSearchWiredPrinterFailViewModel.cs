/*
 * Holds the view state for the screen shown when a wired printer search fails, wrapping
 * SearchWiredPrinterFailViewModel. The base receives SkipBackState.Normal and
 * ExitButtonState.Visible, and the constructor registers only the interrupt command. The other
 * command properties are stored by name through SyncPropertyGet and SyncPropertySet.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel For Printer Detecting Fail.
    /// </summary>
    public class UsSearchWiredPrinterFailViewModel : USetupViewModelBase<SearchWiredPrinterFailViewModel>
    {
        /// <summary>
        /// Constructor for UsSearchWiredPrinterFailViewModel.
        /// </summary>
        /// <param name="objectArgs">array of useCase</param>
        public UsSearchWiredPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            // Registered as ViewCommandType.Other; running it calls the inherited InterruptSetup.
            this.InterruptSetupCommand = RegisterCommand(
                () =>
                {
                    this.InterruptSetup();
                },
                "InterruptSetupCommand",
                ViewCommandType.Other);
        }

        /// <summary>
        /// Interrupt Setup Command
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Next Button Command
        /// </summary>
        public CommandExecutor NextButtonCommand
        {
            get
            {
                // The key NextButtonCommand is shared by the getter and setter; the two properties
                // below use the same name-keyed pattern.
                return this.SyncPropertyGet<CommandExecutor>("NextButtonCommand");
            }

            set
            {
                this.SyncPropertySet(value, "NextButtonCommand");
            }
        }

        /// <summary>
        /// Command for other Connect Menu.
        /// </summary>
        public CommandExecutor OtherConnectIFCommand
        {
            get
            {
                // Stored under the key OtherConnectIFCommand; the constructor does not assign it,
                // so it holds whatever is set through the setter.
                return this.SyncPropertyGet<CommandExecutor>("OtherConnectIFCommand");
            }

            set
            {
                this.SyncPropertySet(value, "OtherConnectIFCommand");
            }
        }

        /// <summary>
        /// Show MessageBox Command
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand
        {
            get
            {
                return this.SyncPropertyGet<CommandExecutor>("ShowMessageBoxCommand");
            }

            set
            {
                this.SyncPropertySet(value, "ShowMessageBoxCommand");
            }
        }
    }
}
