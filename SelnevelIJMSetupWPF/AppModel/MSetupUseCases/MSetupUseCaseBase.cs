using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// Base of the setup's use cases that a USetup use case wraps: they share its core use case, which the
    /// USetup use case ends.
    /// </summary>
    public abstract class MSetupUseCaseBase : AppUseCaseBase, INotifyPropertyChanged
    {
        protected MSetupUseCaseBase(object useCase)
            : base(useCase)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The printer the setup is for (the last one saved), or null.
        /// </summary>
        protected static IPrinter StoredPrinter => StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();

        /// <summary>
        /// The wizard's language as an LCID (0 when unknown).
        /// </summary>
        protected static uint LangID => uint.TryParse(CommonAppModelSettings.ExeLangID, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id) ? id : 0;

        /// <summary>
        /// The core use case is ended by the USetup use case that wraps this one.
        /// </summary>
        public override void Terminate()
        {
        }

        /// <summary>
        /// Success when the core step succeeded, else Failure.
        /// </summary>
        protected static ViewProcessResult ToResult(bool isSuccess) => isSuccess ? ViewProcessResult.Success : ViewProcessResult.Failure;

        /// <summary>
        /// Where the downloaded application is unpacked, or null when it was not downloaded.
        /// </summary>
        protected static string GetDownloadedAppPath(string appID) =>
            StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().LastOrDefault(info => info.AppID == appID)?.AppFileFullPath;

        /// <summary>
        /// The downloaded driver application (one of the required applications the driver table names), or null.
        /// </summary>
        protected static IAppDLFilePathInfo DriverApp
        {
            get
            {
                var driverAppIDs = AppModelDictionaries.Dictionaries?.DriverAppDictionary?.Keys ?? Enumerable.Empty<string>();
                return StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().LastOrDefault(info => driverAppIDs.Contains(info.AppID));
            }
        }

        /// <summary>
        /// The web manual URL of the page: the redirect server with the page's parameters, the language and
        /// (when asked) the printer's device ID.
        /// </summary>
        protected static string CreateWebManualUrl(WebManualType webManualType, string deviceID)
        {
            var dictionaries = AppModelDictionaries.Dictionaries;
            var constants = AppModelConstants.Constants;
            if (dictionaries?.FNCParamDictionary == null || !dictionaries.FNCParamDictionary.TryGetValue(webManualType, out var fnc))
            {
                return string.Empty;
            }

            var sep = constants?.ParamSep ?? "&";
            var url = (constants?.BaseURL_RD ?? string.Empty) + "FNC=" + fnc + sep + "OSV=W";
            if (dictionaries.SetCTVParamLists?.Contains(webManualType) == true)
            {
                url += sep + "CTV=" + constants?.ContentsVer;
            }

            url += sep + "LNG=" + (CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out var lang) ? lang : constants?.LangDefault);
            if (dictionaries.CTNParamDictionary?.TryGetValue(webManualType, out var ctn) == true)
            {
                url += sep + "CTN=" + ctn;
            }

            if (deviceID != null)
            {
                url += sep + "DEV=" + Uri.EscapeDataString(string.IsNullOrEmpty(deviceID) ? constants?.DeviceDefault ?? string.Empty : deviceID);
            }

            return url;
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return BindingHelper.SetProperty(ref field, value, this.PropertyChanged, this, propertyName);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
