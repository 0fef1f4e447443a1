namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// One entry of the SmartGS screen's list.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public interface ISmartGSListData
    {
    }
}
