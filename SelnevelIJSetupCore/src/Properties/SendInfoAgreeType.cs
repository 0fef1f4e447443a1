/*
 * Agreement items matching the service, analysis, version and age-over-14 saves.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum SendInfoAgreeType
    {
        SENDINFO_SERVICE,
        SENDINFO_ANALYSIS,
        SENDINFO_VERSION,
        SENDINFO_VERIFY_AGE_OVER14,
    }
}
