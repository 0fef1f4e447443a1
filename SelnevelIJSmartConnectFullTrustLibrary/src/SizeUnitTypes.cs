namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    using System;

    /// <summary>
    /// Size units Type.
    /// </summary>
    public enum SizeUnitTypes
    {
        /// <summary>
        ///  Inch Type.
        /// </summary>
        Inch = 0,

        /// <summary>
        ///  Millimeter Type.
        /// </summary>
        Millimeter = 1,

        /// <summary>
        ///  Micrometer Type.
        /// </summary>
        Micrometer = 2,

        /// <summary>
		///  OtherIntegerNotation Type.
        /// </summary>
		OtherIntegerNotation = 3
    }
}
