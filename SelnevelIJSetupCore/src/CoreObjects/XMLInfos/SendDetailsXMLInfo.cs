using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using static Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.XMLInfoReader;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// The send-details XML, read from the file given: a root whose children Version, PrivacyPolisy_WW,
    /// PrivacyPolisy_CN, ServiceDetail_WW, ServiceDetail_CN, AnalysisDetail_WW and AnalysisDetail_CN hold the
    /// texts. What the file lacks, or all when it cannot be read, stays null.
    /// </summary>
    public class SendDetailsXMLInfo : ISendDetailsXMLInfo
    {
        public SendDetailsXMLInfo(string sendDetailsFilePath)
        {
            var root = Load(sendDetailsFilePath);
            Version = Text(root, nameof(Version));
            PrivacyPolisy_WW = Text(root, nameof(PrivacyPolisy_WW));
            PrivacyPolisy_CN = Text(root, nameof(PrivacyPolisy_CN));
            ServiceDetail_WW = Text(root, nameof(ServiceDetail_WW));
            ServiceDetail_CN = Text(root, nameof(ServiceDetail_CN));
            AnalysisDetail_WW = Text(root, nameof(AnalysisDetail_WW));
            AnalysisDetail_CN = Text(root, nameof(AnalysisDetail_CN));
        }

        public string Version { get; }

        public string PrivacyPolisy_WW { get; }

        public string PrivacyPolisy_CN { get; }

        public string ServiceDetail_WW { get; }

        public string ServiceDetail_CN { get; }

        public string AnalysisDetail_WW { get; }

        public string AnalysisDetail_CN { get; }
    }
}
