using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// A button of the SmartGS screen as the printer's scene gives it.
    /// </summary>
    public interface ISmartGSButtonData
    {
        string Title { get; }

        /// <summary>The screen's command for the button's place.</summary>
        CommandExecutor Command { get; }
    }
}
