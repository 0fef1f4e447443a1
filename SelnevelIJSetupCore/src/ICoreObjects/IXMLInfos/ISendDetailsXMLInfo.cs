namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos
{
    /// <summary>
    /// The texts telling what is sent when the user agrees (send-details XML); null where the file lacks them.
    /// </summary>
    public interface ISendDetailsXMLInfo
    {
        string Version { get; }

        string PrivacyPolisy_WW { get; }

        string PrivacyPolisy_CN { get; }

        string ServiceDetail_WW { get; }

        string ServiceDetail_CN { get; }

        string AnalysisDetail_WW { get; }

        string AnalysisDetail_CN { get; }
    }
}
