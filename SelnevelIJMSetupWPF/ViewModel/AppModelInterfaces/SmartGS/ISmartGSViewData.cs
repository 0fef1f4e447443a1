namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// What the SmartGS screen shows of the printer's guided setup: the scene it is in.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public interface ISmartGSViewData
    {
    }
}
