/*
 * Extends the MSetup online-process use case with two download-and-parse operations, each
 * returning a ViewProcessResult, and adds property-change notification for bound views.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using System.ComponentModel;

namespace Selnevel.IJ.USetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetupオンライン処理用ユースケースインターフェース
    /// </summary>
    public interface IUSetupOnlineProcessUseCase : IMSetupOnlineProcessUseCase, INotifyPropertyChanged
    {
        ViewProcessResult ExecuteOnlyModelLatestDLAndParseWithDeviceID();

        ViewProcessResult ExecuteEPMasterSetupDLAndParse();
    }
}
