using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using static Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.XMLInfoReader;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// The online catalogue (latest XML), read from the file given:
    /// <code>
    /// &lt;Latest&gt;
    ///   &lt;MSetupInfo&gt;&lt;Step&gt;&lt;StepNumber&gt;1000&lt;/StepNumber&gt;&lt;Parameter&gt;TYPE1&lt;/Parameter&gt;&lt;/Step&gt;&lt;/MSetupInfo&gt;
    ///   &lt;AppInfo&gt;
    ///     &lt;AppID&gt;EIR_&lt;/AppID&gt;
    ///     &lt;AppCoverLang&gt;
    ///       &lt;AppInfoByLang&gt;
    ///         &lt;LangID&gt;EN&lt;/LangID&gt;&lt;AppUrl&gt;http://.../app.xml&lt;/AppUrl&gt;
    ///         &lt;AppCoverOS&gt;&lt;SupportedOSInfo&gt;Windows10&lt;/SupportedOSInfo&gt;&lt;/AppCoverOS&gt;
    ///       &lt;/AppInfoByLang&gt;
    ///     &lt;/AppCoverLang&gt;
    ///   &lt;/AppInfo&gt;
    /// &lt;/Latest&gt;
    /// </code>
    /// </summary>
    public class LatestXMLInfo : ILatestXMLInfo
    {
        /// <summary>
        /// Reads the file; AppInfoList stays null when it cannot be read.
        /// </summary>
        public LatestXMLInfo(string latestFilePath)
        {
            var root = Load(latestFilePath);
            if (root == null)
            {
                // An unreadable file leaves both AppInfoList and MSetupInfo null.
                return;
            }

            AppInfoList = Children(root, "AppInfo").Select(e => (IAppInfo)new AppInfo(e)).ToList();
            var mSetupInfo = Child(root, "MSetupInfo");
            // A readable file without MSetupInfo still gives a null MSetupInfo.
            MSetupInfo = mSetupInfo == null ? null : new MSetupInfoData(mSetupInfo);
        }

        public List<IAppInfo> AppInfoList { get; }

        public IMSetupInfo MSetupInfo { get; }

        private sealed class MSetupInfoData : IMSetupInfo
        {
            public MSetupInfoData(XElement e)
            {
                StepList = Children(e, "Step").Select(s => (IStepInfo)new StepInfo(s)).ToList();
            }

            public List<IStepInfo> StepList { get; }
        }

        private sealed class StepInfo : IStepInfo
        {
            public StepInfo(XElement e)
            {
                StepNumber = Text(e, "StepNumber");
                Parameter = Text(e, "Parameter");
            }

            public string StepNumber { get; }

            public string Parameter { get; }
        }

        private sealed class AppInfo : IAppInfo, IAppCoverLang
        {
            public AppInfo(XElement e)
            {
                AppID = Text(e, "AppID");
                var coverLang = Child(e, "AppCoverLang");
                AppInfoListByLang = Children(coverLang, "AppInfoByLang").Select(l => (IAppInfoByLang)new AppInfoByLang(l)).ToList();
            }

            public string AppID { get; }

            /// <summary>
            /// The app is its own cover-language object, so AppCoverLang is never null and shares
            /// this list.
            /// </summary>
            public IAppCoverLang AppCoverLang => this;

            public List<IAppInfoByLang> AppInfoListByLang { get; }
        }

        private sealed class AppInfoByLang : IAppInfoByLang, IAppCoverOS
        {
            public AppInfoByLang(XElement e)
            {
                LangID = Text(e, "LangID");
                AppUrl = Text(e, "AppUrl");
                var coverOS = Child(e, "AppCoverOS");
                // Null when AppCoverOS is missing. An AppCoverOS with no SupportedOSInfo gives an
                // empty list.
                SupportedOSInfo = coverOS == null ? null : Texts(coverOS, "SupportedOSInfo");
            }

            public string LangID { get; }

            public string AppUrl { get; }

            /// <summary>
            /// The language entry is its own cover-OS object, so AppCoverOS is never null even when
            /// SupportedOSInfo is.
            /// </summary>
            public IAppCoverOS AppCoverOS => this;

            public List<string> SupportedOSInfo { get; }
        }
    }
}
