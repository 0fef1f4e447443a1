namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Last step a companion app download reached, in the order they happen (XML downloaded, XML
    /// parsed, module downloaded, module unzipped); STEP0 means no step has finished yet.
    /// </summary>
    public enum AppDLProcessStep
    {
        STEP0,
        STEP1,
        STEP2,
        STEP3,
        STEP4,
    }
}
