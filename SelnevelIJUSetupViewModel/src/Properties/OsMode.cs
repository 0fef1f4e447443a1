/*
 * OS modes; the settings facade returns Normal when no settings are assigned.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// OSタイプ
    /// </summary>
    public enum OsMode
    {
        Empty,
        Normal,
        Smode
    }
}
