using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-8-7": asks whether the printer has the key that puts it into cableless setup
    /// mode (Yes: the user is told to push it; No: the user is told how else to start it), or goes back to the
    /// choice of a connection the user came from (OtherConnectIFCommand).
    /// </summary>
    public class WCKeyCheckViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public WCKeyCheckViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.InnerGotoWCYesCommand = this.RegisterInnerCommand(this.GoToNext, nameof(this.InnerGotoWCYesCommand));
            this.InnerGotoWCNoCommand = this.RegisterInnerCommand(this.GoToNext, nameof(this.InnerGotoWCNoCommand));
            this.InnerSelectIFForCommonProductsCommand = this.RegisterInnerCommand(this.GoToNext, nameof(this.InnerSelectIFForCommonProductsCommand));
            this.InnerSelectIFForUniqueProductsCommand = this.RegisterInnerCommand(this.GoToNext, nameof(this.InnerSelectIFForUniqueProductsCommand));

            // The choice for printers not yet identified, when that was the last one shown; else the printer's own.
            this.OtherConnectIFCommand = this.RegisterCommand(() =>
            {
                var lastSelectIF = ActivityHistory.ListAllAsReadOnly().LastOrDefault(activity =>
                    activity.ViewModelName == "SelectIFForCommonProductsViewModel" || activity.ViewModelName == "SelectIFForUniqueProductsViewModel");
                (lastSelectIF?.ViewModelName == "SelectIFForCommonProductsViewModel" ? this.InnerSelectIFForCommonProductsCommand : this.InnerSelectIFForUniqueProductsCommand).Execute();
            }, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
        }

        /// <summary>
        /// Yes: the printer has the key.
        /// </summary>
        public CommandExecutor InnerGotoWCYesCommand { get; set; }

        /// <summary>
        /// No: the printer has no such key.
        /// </summary>
        public CommandExecutor InnerGotoWCNoCommand { get; set; }

        public CommandExecutor InnerSelectIFForCommonProductsCommand { get; set; }

        public CommandExecutor InnerSelectIFForUniqueProductsCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }
    }
}
