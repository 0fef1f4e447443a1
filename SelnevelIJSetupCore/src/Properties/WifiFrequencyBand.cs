/*
 * Single band, 2.4 or 5 GHz; unlike SupportFrequencyBand, values don't combine.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum WifiFrequencyBand
    {
        Empty,
        _24GHz,
        _5GHz,
    }
}
