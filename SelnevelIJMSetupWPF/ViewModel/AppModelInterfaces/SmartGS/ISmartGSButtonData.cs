namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// A button of the SmartGS screen as the printer's scene gives it.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public interface ISmartGSButtonData
    {
    }
}
