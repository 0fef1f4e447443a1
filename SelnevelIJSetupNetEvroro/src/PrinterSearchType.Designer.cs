namespace Selnevel.IJ.Setup.Net.Evroro.Properties
{
    public enum PrinterSearchType
    {
        /// <summary>
        /// PrinterSearchType - Unlimited
        /// </summary>
        Unlimited,
        /// <summary>
        /// PrinterSearchType - IJOnly
        /// </summary>
        IJOnly,
        /// <summary>
        /// PrinterSearchType - EPOnly
        /// </summary>
        EPOnly,
        /// <summary>
        /// PrinterSearchType - IJEP
        /// </summary>
        IJEP
    }
}
