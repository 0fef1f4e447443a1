/*
 * OS account kinds; the settings facade assumes Standard when settings are absent.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// OSアカウント種別
    /// </summary>
    public enum USetupAccountType
    {
        Empty,
        Admin,
        Standard
    }
}
