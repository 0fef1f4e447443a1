using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// What the SmartGS screen shows of the printer's guided setup: the scene it is in.
    /// </summary>
    public interface ISmartGSViewData
    {
        string Title { get; }

        string Message { get; }

        /// <summary>The scene's picture (an animation).</summary>
        string MainAnimeImagePathStr { get; }

        /// <summary>The picture of the inks' state, on a scene showing the inks.</summary>
        string IkvAnimeImagePathStr { get; }

        /// <summary>Whether the scene shows the printer's progress.</summary>
        bool IsShowProcessing { get; }

        /// <summary>Whether the scene asks for a choice from its list.</summary>
        bool IsShowComboBox { get; }

        bool IsShowCaution { get; }

        ICautionData Caution { get; }
    }
}
