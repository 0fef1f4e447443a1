namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Last step a companion app download reached, in the order they happen; Empty means no step
    /// has finished yet.
    /// </summary>
    public enum AppDLProcessStep
    {
        Empty,
        FinishXMLDL,
        FinishXMLParse,
        FinishModuleDL,
        FinishModuleUnZip,
    }
}
