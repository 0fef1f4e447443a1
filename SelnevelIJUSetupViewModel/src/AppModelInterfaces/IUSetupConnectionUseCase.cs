using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetup接続画面用ユースケースインターフェース
    /// </summary>
    public interface IUSetupConnectionUseCase : IMSetupConnectionUseCase
    {
        /// <summary>
        /// Uluru-CLSプリンター検出結果がTrueか
        /// </summary>
        bool IsDetectedOnUluruClsPrinterDetect();

        /// <summary>
        /// ブラウザで各WEBページを開く
        /// </summary>
        /// <param name="webManualType">ブラウザで開くWEBページの種別</param>
        void OpenWebViaBrowser(USetupWebManualType webManualType);

        /// <summary>
        /// EPMasterSetup用のIP検索結果の保存
        /// </summary>
        void SaveIPSearchResultForEPMasterSetup();
    }
}
