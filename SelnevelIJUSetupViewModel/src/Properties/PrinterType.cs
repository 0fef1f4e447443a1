/*
 * Printer kinds; the settings facade returns Empty until settings are assigned.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// プリンター名の種別
    /// </summary>
    public enum PrinterType
    {
        Empty,
        IJ,
        EP
    }
}
