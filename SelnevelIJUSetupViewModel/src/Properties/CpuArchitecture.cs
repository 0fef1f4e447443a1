/*
 * CPU architecture kinds; the settings facade falls back to X86X64 when unset.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// CPUアーキテクチャ
    /// </summary>
    public enum CpuArchitecture
    {
        Empty,
        X86X64,
        Arm64
    }
}
