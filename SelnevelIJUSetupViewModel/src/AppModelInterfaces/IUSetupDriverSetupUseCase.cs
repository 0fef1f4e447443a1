using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.USetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetupドライバープログラムインストール用ユースケースインターフェース
    /// </summary>
    public interface IUSetupDriverSetupUseCase : IMSetupDriverSetupUseCase
    {
        /// <summary>
        /// [プリンターとスキャナーの追加]と案内動画を開く
        /// </summary>
        void OpenAddPrintersAndScannersAndWebManual();
    }
}
