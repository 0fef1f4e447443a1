namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// One entry of the SmartGS screen's list.
    /// </summary>
    public interface ISmartGSListData
    {
        /// <summary>What is sent to the printer when the entry is chosen.</summary>
        string Param { get; }

        string Title { get; }
    }
}
