using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.USetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetupアドオン準備画面用ユースケースインターフェース
    /// </summary>
    public interface IUSetupAddonPreparationUseCase : IMSetupAddonPreparationUseCase
    {
        /// <summary>
        /// URLをストレージに保存
        /// </summary>
        void SaveUrlToOnlyStorage();
    }
}
