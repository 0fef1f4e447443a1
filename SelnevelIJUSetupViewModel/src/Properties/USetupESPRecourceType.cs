/*
 * Resource kinds for ESP, with DEFAULT as the zero value.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    public enum USetupESPRecourceType
    {
        DEFAULT,
        GA_EULA
    }
}
