namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// Why the access point chosen in cableless setup could not be connected.
    /// </summary>
    public enum SelectSsidErrorState
    {
        NONE,
        Security,
        Other,
    }
}
