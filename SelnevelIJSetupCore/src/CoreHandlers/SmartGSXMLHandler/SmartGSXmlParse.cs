using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler
{
    /// <summary>
    /// Reads the unpacked SmartGS contents: contents.xml (namespace <see cref="CoreConstants.ContentsXMLNameSpace"/>)
    /// and the strings of one language (namespace <see cref="CoreConstants.StringXMLNameSpace"/>).
    /// <code>
    /// &lt;Contents&gt;
    ///   &lt;InkColor&gt;&lt;InkName&gt;BK&lt;/InkName&gt;&lt;InkShowName&gt;ink_bk&lt;/InkShowName&gt;&lt;ImagePath&gt;ink/bk.png&lt;/ImagePath&gt;&lt;/InkColor&gt;
    ///   &lt;InkStatus&gt;&lt;StatusName&gt;set_ok&lt;/StatusName&gt;&lt;ImagePath&gt;ink/ok.png&lt;/ImagePath&gt;&lt;/InkStatus&gt;
    ///   &lt;Scenes&gt;
    ///     &lt;StatusName&gt;processing_registration&lt;/StatusName&gt;
    ///     &lt;Scene&gt;
    ///       &lt;SceneName/&gt; &lt;Title/&gt; &lt;ImagePath/&gt; &lt;Message/&gt; &lt;ProgressString/&gt; &lt;AutoReplyParam/&gt;
    ///       &lt;IsShowInkView/&gt; &lt;IsListView/&gt; &lt;IsProgressView/&gt; &lt;IsAutoReplyWithActionLangage/&gt; ... (true/false)
    ///       &lt;Button&gt;&lt;Title/&gt;&lt;SendData/&gt;&lt;ButtonActionType/&gt;&lt;ButtonPositionType/&gt;&lt;/Button&gt;
    ///       &lt;ListData&gt;&lt;Param/&gt;&lt;Title/&gt;&lt;/ListData&gt;
    ///       &lt;Caution&gt;&lt;Title/&gt;&lt;CautionDetail&gt;&lt;Message/&gt;&lt;ImagePath/&gt;&lt;/CautionDetail&gt;&lt;ImagePath/&gt;&lt;Button/&gt;&lt;/Caution&gt;
    ///     &lt;/Scene&gt;
    ///   &lt;/Scenes&gt;
    /// &lt;/Contents&gt;
    /// &lt;Strings&gt;&lt;String id="ink_bk"&gt;Black&lt;/String&gt;&lt;/Strings&gt;
    /// </code>
    /// Shown texts are string IDs, replaced by their text in the language (an ID without text stays as it is);
    /// image paths are relative to the contents folder.
    /// </summary>
    public class SmartGSXmlParse
    {
        /// <summary>
        /// Every contents element is looked up in this namespace; elements outside it are ignored.
        /// </summary>
        private static readonly XNamespace Ns = CoreConstants.ContentsXMLNameSpace;

        private StringXmlInfo strings;

        private string folder;

        /// <summary>
        /// The contents in the folder, with the texts of the strings file at stringXMLRelativePath; null when a
        /// file is missing or no well-formed XML.
        /// </summary>
        public ISmartGSContentsXMLInfo ParseSmartGSXml(string contentsFolderPath, string stringXMLRelativePath)
        {
            // folder and strings are instance state used by Shown, Image and FullPath. One
            // instance therefore serves one call at a time.
            folder = contentsFolderPath;
            strings = ReadStrings(FullPath(stringXMLRelativePath));
            var root = XMLInfoReader.Load(FullPath(CoreConstants.ContentsXMLRelativePath));
            // A root in another namespace is treated like a missing file.
            if (strings == null || root == null || root.Name.Namespace != Ns)
            {
                return null;
            }

            var info = new SmartGSContentsXMLInfo();
            info.InkColor.AddRange(root.Elements(Ns + "InkColor").Select(e => new InkColorData
            {
                InkName = Text(e, "InkName"),
                InkShowName = Shown(e, "InkShowName"),
                ImagePath = Image(e, "ImagePath"),
            }));
            info.InkStatus.AddRange(root.Elements(Ns + "InkStatus").Select(e => new InkStatusData
            {
                StatusName = Text(e, "StatusName"),
                ImagePath = Image(e, "ImagePath"),
            }));
            // Each Scenes element pairs one StatusName with all the Scene elements inside it.
            info.ScenesDataList.AddRange(root.Elements(Ns + "Scenes").Select(e =>
                new ScenesData(Text(e, "StatusName"), e.Elements(Ns + "Scene").Select(ReadScene).ToList())));
            return info;
        }

        private IViewData ReadScene(XElement e)
        {
            // A Caution element alone turns the caution on, even when it is empty.
            var caution = e.Element(Ns + "Caution");
            var view = new ViewData
            {
                SceneName = Text(e, "SceneName"),
                Title = Shown(e, "Title"),
                ImagePath = Image(e, "ImagePath"),
                Message = Shown(e, "Message"),
                IsShowInkView = Flag(e, "IsShowInkView"),
                IsListView = Flag(e, "IsListView"),
                IsProgressView = Flag(e, "IsProgressView"),
                ProgressString = Shown(e, "ProgressString"),
                AutoReplyParam = Text(e, "AutoReplyParam"),
                IsAutoReplyWithActionLangage = Flag(e, "IsAutoReplyWithActionLangage"),
                IsAutoReplyWithActionCountry = Flag(e, "IsAutoReplyWithActionCountry"),
                IsAutoReplyWithActionTime = Flag(e, "IsAutoReplyWithActionTime"),
                IsShowCaution = caution != null,
            };
            // No flag element exists for this; any non-empty AutoReplyParam turns it on.
            view.IsAutoReplyWithParam = !string.IsNullOrEmpty(view.AutoReplyParam);
            view.ButtonList.AddRange(ReadButtons(e));
            view.ListDataList.AddRange(e.Elements(Ns + "ListData").Select(l => new ListData { Param = Text(l, "Param"), Title = Shown(l, "Title") }));
            if (caution != null)
            {
                view.Caution.Title = Shown(caution, "Title");
                view.Caution.CautionDetailList.AddRange(caution.Elements(Ns + "CautionDetail").Select(d => new CautionDetailData
                {
                    Message = Shown(d, "Message"),
                    ImagePath = Image(d, "ImagePath"),
                }));
                // Caution images can repeat, one list entry each. Unlike Image, an empty path here
                // is still combined and so yields the contents folder itself.
                view.Caution.ImagePath.AddRange(caution.Elements(Ns + "ImagePath").Select(i => FullPath(i.Value.Trim())));
                view.Caution.ButtonList.AddRange(ReadButtons(caution));
            }

            return view;
        }

        private IEnumerable<IButtonData> ReadButtons(XElement e)
        {
            // The query is lazy and runs when AddRange enumerates it.
            return e.Elements(Ns + "Button").Select(b =>
            {
                var button = new ButtonData { Title = Shown(b, "Title"), SendData = Text(b, "SendData") };
                // Names match case-insensitively. An unknown or missing value leaves the property
                // at its default.
                if (Enum.TryParse(Text(b, "ButtonActionType"), true, out ButtonType type))
                {
                    button.ButtonActionType = type;
                }

                if (Enum.TryParse(Text(b, "ButtonPositionType"), true, out ButtonPosition position))
                {
                    button.ButtonPositionType = position;
                }

                return button;
            });
        }

        private static StringXmlInfo ReadStrings(string filePath)
        {
            var root = XMLInfoReader.Load(filePath);
            XNamespace ns = CoreConstants.StringXMLNameSpace;
            if (root == null || root.Name.Namespace != ns)
            {
                return null;
            }

            var info = new StringXmlInfo();
            foreach (var s in root.Elements(ns + "String"))
            {
                // A String without an id is stored under the empty key. A repeated id keeps the
                // last text. Texts are stored untrimmed, while the IDs looked up are trimmed.
                info.StringDictionary[(string)s.Attribute("id") ?? string.Empty] = s.Value;
            }

            return info;
        }

        private string FullPath(string relativePath)
        {
            // Backslashes become the platform separator, so paths written as "ink\bk.png" work
            // everywhere. A rooted path comes back from Path.Combine as it is.
            return Path.Combine(folder ?? string.Empty, relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Returns null when the element is missing, otherwise its text trimmed.
        /// </summary>
        private static string Text(XElement e, string name) => e.Element(Ns + name)?.Value.Trim();

        /// <summary>
        /// Only "true", in any case, counts; a missing element or any other text is false.
        /// </summary>
        private static bool Flag(XElement e, string name) => string.Equals(Text(e, name), "true", StringComparison.OrdinalIgnoreCase);

        private string Shown(XElement e, string name)
        {
            var id = Text(e, name);
            // A missing element stays null, and an ID with no text in the language stays the ID.
            return id != null && strings.StringDictionary.TryGetValue(id, out var text) ? text : id;
        }

        private string Image(XElement e, string name)
        {
            var path = Text(e, name);
            // Null or empty paths are kept as they are, not joined to the folder.
            return string.IsNullOrEmpty(path) ? path : FullPath(path);
        }
    }
}
