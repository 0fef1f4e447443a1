using System;
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>The downloaded XML files read as the online and SmartGS services read them.</summary>
    public class XmlInfoTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temp folder, deleted with its contents in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xmlinfo-" + Guid.NewGuid().ToString("N"));

        public XmlInfoTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        private string Write(string name, string text)
        {
            var path = Path.Combine(folder, name);
            // Creates subfolders such as "strings" before the file is written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void LatestXMLInfo_ReadsAppsByLanguageAndTheSetupSteps()
        {
            // The default namespace on Latest must not stop the reader from finding its elements.
            var path = Write("latest.xml", @"<Latest xmlns='urn:any'>
  <MSetupInfo><Step><StepNumber>1000</StepNumber><Parameter>TYPE1</Parameter></Step></MSetupInfo>
  <AppInfo><AppID>EIR_</AppID><AppCoverLang>
    <AppInfoByLang><LangID>EN</LangID><AppUrl>http://127.0.0.1/en/app.xml</AppUrl><AppCoverOS><SupportedOSInfo>Win10</SupportedOSInfo><SupportedOSInfo>Win11</SupportedOSInfo></AppCoverOS></AppInfoByLang>
    <AppInfoByLang><LangID>FR</LangID><AppUrl>http://127.0.0.1/fr/app.xml</AppUrl></AppInfoByLang>
  </AppCoverLang></AppInfo>
  <AppInfo><AppID>AWI_</AppID></AppInfo>
</Latest>");

            var info = new LatestXMLInfo(path);

            // Apps keep document order. An AppInfo without AppCoverLang is still listed.
            Assert.Equal(new[] { "EIR_", "AWI_" }, info.AppInfoList.Select(a => a.AppID));
            var byLang = info.AppInfoList[0].AppCoverLang.AppInfoListByLang;
            Assert.Equal(new[] { "EN", "FR" }, byLang.Select(l => l.LangID));
            Assert.Equal("http://127.0.0.1/fr/app.xml", byLang[1].AppUrl);
            Assert.Equal(new[] { "Win10", "Win11" }, byLang[0].AppCoverOS.SupportedOSInfo);
            // With no AppCoverOS element, SupportedOSInfo is null, not an empty list.
            Assert.Null(byLang[1].AppCoverOS.SupportedOSInfo);
            // With no AppCoverLang element, the language list is empty, not null.
            Assert.Empty(info.AppInfoList[1].AppCoverLang.AppInfoListByLang);
            // StepNumber is kept as a string and compared as one.
            Assert.Equal("TYPE1", info.MSetupInfo.StepList.Single(s => s.StepNumber == "1000").Parameter);
        }

        [Fact]
        public void SendDetailsXMLInfo_ReadsTheVersionAndTexts()
        {
            var path = Write("SendDetails.xml", @"<SendDetails><Version>3</Version><PrivacyPolisy_WW>pww</PrivacyPolisy_WW><PrivacyPolisy_CN>pcn</PrivacyPolisy_CN>
  <ServiceDetail_WW>sww</ServiceDetail_WW><ServiceDetail_CN>scn</ServiceDetail_CN><AnalysisDetail_WW>aww</AnalysisDetail_WW></SendDetails>");

            var info = new SendDetailsXMLInfo(path);

            // The version is read as text, not as a number.
            Assert.Equal("3", info.Version);
            Assert.Equal("pcn", info.PrivacyPolisy_CN);
            Assert.Equal("sww", info.ServiceDetail_WW);
            Assert.Equal("aww", info.AnalysisDetail_WW);
            // An absent element leaves its property null.
            Assert.Null(info.AnalysisDetail_CN);
        }

        [Fact]
        public void ApplicationXMLInfo_ReadsTheRecords()
        {
            var path = Write("app.xml", @"<Application>
  <RecordInfo><RecordVer>1.2.0</RecordVer><TargetInfo><TargetModel>X1</TargetModel><TargetModel>X2</TargetModel></TargetInfo>
    <CoverOSInfo>Win10</CoverOSInfo>
    <DownloadInfo><ID>diff</ID><URL>http://127.0.0.1/diff.zip</URL></DownloadInfo><DownloadInfo><ID>full</ID><URL>http://127.0.0.1/full.zip</URL></DownloadInfo>
  </RecordInfo>
  <RecordInfo><RecordVer>1.0.0</RecordVer><TargetInfo><TargetModel>all</TargetModel></TargetInfo></RecordInfo>
</Application>");

            var records = new ApplicationXMLInfo(path).RecordInfoList;

            Assert.Equal(new[] { "1.2.0", "1.0.0" }, records.Select(r => r.RecordVer));
            Assert.Equal(new[] { "X1", "X2" }, records[0].TargetInfoList[0].TargetModel);
            Assert.Equal(new[] { "Win10" }, records[0].CoverOSInfoList);
            Assert.Equal("http://127.0.0.1/full.zip", records[0].DownloadInfoList.Single(d => d.ID == "full").URL);
            // A record without DownloadInfo gives an empty list.
            Assert.Empty(records[1].DownloadInfoList);
        }

        [Fact]
        public void SmartGSXmlParse_ReadsScenesAndInksWithTheTextsOfTheLanguage()
        {
            // Contents uses the common namespace, while the strings file uses the string
            // namespace.
            Write("contents.xml", @"<Contents xmlns='http://www.vendor.example/ns/smartgs/common'>
  <InkColor><InkName>BK</InkName><InkShowName>ink_bk</InkShowName><ImagePath>ink/bk.png</ImagePath></InkColor>
  <InkStatus><StatusName>set_ok</StatusName><ImagePath>ink/ok.png</ImagePath></InkStatus>
  <Scenes><StatusName>processing_registration</StatusName>
    <Scene><SceneName>s1</SceneName><Title>title1</Title><IsProgressView>true</IsProgressView><AutoReplyParam>tz</AutoReplyParam>
      <Button><Title>next</Title><SendData>go</SendData><ButtonActionType>SendDeviceCommand</ButtonActionType><ButtonPositionType>Next</ButtonPositionType></Button>
      <ListData><Param>1</Param><Title>item1</Title></ListData></Scene>
    <Scene><SceneName>s2</SceneName><Caution><Title>caution1</Title><CautionDetail><Message>detail1</Message></CautionDetail><ImagePath>c.png</ImagePath>
      <Button><Title>cancel</Title><ButtonActionType>SmartGsCancel</ButtonActionType><ButtonPositionType>Cancel</ButtonPositionType></Button></Caution></Scene>
  </Scenes>
</Contents>");
            Write(Path.Combine("strings", "en.xml"), @"<Strings xmlns='http://www.vendor.example/ns/smartgs/string'>
  <String id='ink_bk'>Black</String><String id='title1'>Registering</String><String id='next'>Next</String><String id='caution1'>Careful</String>
</Strings>");

            // The strings path is relative to the folder and given with a backslash.
            var info = new SmartGSXmlParse().ParseSmartGSXml(folder, @"strings\en.xml");

            var ink = info.InkColor.Single();
            // InkShowName is replaced by the text of the string id it names. ImagePath is resolved
            // against the folder.
            Assert.Equal(("BK", "Black", Path.Combine(folder, "ink", "bk.png")), (ink.InkName, ink.InkShowName, ink.ImagePath));
            Assert.Equal("set_ok", info.InkStatus.Single().StatusName);
            var scenes = info.ScenesDataList.Single();
            Assert.Equal(("processing_registration", 2), (scenes.StatusName, scenes.SceneCount));
            var first = scenes.CurrentScene;
            // Title is resolved through the strings. The presence of AutoReplyParam makes
            // IsAutoReplyWithParam true.
            Assert.Equal(("s1", "Registering", true, true, "tz"), (first.SceneName, first.Title, first.IsProgressView, first.IsAutoReplyWithParam, first.AutoReplyParam));
            var button = first.ButtonList.Single();
            // The button title is resolved, SendData is kept as written, and action and position
            // are parsed into their enums.
            Assert.Equal(("Next", "go", ButtonType.SendDeviceCommand, ButtonPosition.Next), (button.Title, button.SendData, button.ButtonActionType, button.ButtonPositionType));
            // A title with no string entry, such as item1, is kept as written.
            Assert.Equal(("1", "item1"), (first.ListDataList.Single().Param, first.ListDataList.Single().Title));
            Assert.False(first.IsShowCaution);
            // GoToNextScene moves CurrentScene to s2. A scene holding a Caution reports
            // IsShowCaution.
            scenes.GoToNextScene();
            var caution = scenes.CurrentScene.Caution;
            Assert.True(scenes.CurrentScene.IsShowCaution);
            // The caution title is resolved; the detail message has no string entry and stays as
            // written.
            Assert.Equal(("Careful", "detail1"), (caution.Title, caution.CautionDetailList.Single().Message));
            Assert.Equal(ButtonType.SmartGsCancel, caution.ButtonList.Single().ButtonActionType);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<Latest><AppInfo>")]
        public void XmlInfos_OfAMissingOrMalformedFile_AreEmpty(string text)
        {
            // null stands for missing files. Otherwise every file gets the same text, cut off
            // inside an AppInfo element.
            if (text != null)
            {
                foreach (var name in new[] { "latest.xml", "SendDetails.xml", "app.xml", "contents.xml", Path.Combine("strings", "en.xml") })
                {
                    Write(name, text);
                }
            }

            // In both cases the readers do not throw. They leave their lists and version null, and
            // ParseSmartGSXml returns null.
            Assert.Null(new LatestXMLInfo(Path.Combine(folder, "latest.xml")).AppInfoList);
            Assert.Null(new SendDetailsXMLInfo(Path.Combine(folder, "SendDetails.xml")).Version);
            Assert.Null(new ApplicationXMLInfo(Path.Combine(folder, "app.xml")).RecordInfoList);
            Assert.Null(new SmartGSXmlParse().ParseSmartGSXml(folder, @"strings\en.xml"));
        }
    }
}
