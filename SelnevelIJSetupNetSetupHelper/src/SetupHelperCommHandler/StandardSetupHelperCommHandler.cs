using System;
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.SetupHelper.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Net.SetupHelper.SetupHelperCommHandler
{
    /// <summary>
    /// Class StandardSetupHelperInterfaceHandler.
    /// </summary>
    /// <remarks>
    /// Standard権限より外部Exeを起動して、Management者権限が必要なAPIを名前付きパイプ通信にて実行する
    /// OSにより必要な場合Consentダイアログを表示する
    /// </remarks>
    /// <seealso cref="SetupHelperCommHandlerBase" />
    public class StandardSetupHelperCommHandler : SetupHelperCommHandlerBase
    {
        /// <summary>
        /// プロセスが起動しているか
        /// </summary>
        private bool isSetupHelperExecuted;

        /// <summary>
        /// exeの起動引数
        /// </summary>
        protected override string FirstArg { get; } = SetupHelperConstants.SETUP_HELPER_EXEPARAM_STANDARD;

        /// <summary>
        /// StandardSetupHelperInterfaceHandler クラスのインスタンスを初期化します
        /// </summary>
        public StandardSetupHelperCommHandler(Func<string> getExePath) : base(getExePath)
        {
        }

        /// <summary>
        /// 外部Exeを開始する
        /// </summary>
        public override bool RunAs()
        {
            // The ?? "" can never be used, because an interpolated string is never null.
            var secondArgs = $"{SetupHelperConstants.SETUP_HELPER_EXEPARAM_ID}:{CoreConstants.AppProcessID}" ?? "";
            // The helper is started once and kept running; every later ExecuteAPICore and Close
            // call relies on this flag.
            isSetupHelperExecuted = RunAs(secondArgs);
            return isSetupHelperExecuted;
        }

        /// <summary>
        /// SetupHelperの名前付きパイプを閉じる要求を送信
        /// </summary>
        /// <returns>SetupHelperの名前付きパイプを閉じる要求を送信できたか</returns>
        /// <remarks>
        /// エラーがない場合は該当の正常終了と一緒にAppIdをPipeServerのPidに渡す
        /// ・{ [プロセスの正常終了('0' or '1')] [AppID] }
        /// </remarks>
        public override bool Close()
        {
            // Close only sends the end message if this instance started the helper; otherwise
            // there is no server for the message to reach.
            if (string.IsNullOrEmpty(SetupHelperPath) || !isSetupHelperExecuted)
            {
                return false;
            }

            // The message is a single ProcessCommEnd key with a null value, which asks the helper
            // to close its pipe and end.
            var resMsg = new Dictionary<string, object> {{CoreConstants.ProcessCommEnd, null}};
            if (!NamedPipeClientHandler.SendData(CoreConstants.PipeServerName, resMsg))
            {
                CrossModelHandler.TraceLog("Failed to SendData", CrossModelHandler.GetCurrentMethodName(), CrossModelHandler.GetCurrentFilePathName());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check whether the apiName Arguments is targeted Api
        /// </summary>
        /// <param name="apiName">APIName</param>
        /// <returns>Bool:apiName is target API or not</returns>
        public override bool IsTargetAPI(string apiName)
        {
            // The standard handler accepts the wider AdminApiDictionary, while the admin handler
            // uses only OutPackageApiDictionary.
            return SetupHelperWrapperDictionaries.AdminApiDictionary?.ContainsKey(apiName) ?? false;
        }
        /// <summary>
        /// 外部exeから該当するAPIを呼び出す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override T ExecuteAPI<T>(string typeName, string apiName, ref object[] args)
        {
            return ExecuteAPICore<T>(typeName, apiName, ref args, null);
        }

        /// <summary>
        /// 外部exeから該当するAPIを呼び出す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override T ExecuteAPI<T>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 外部exeから該当するAPIを呼び出す
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args)
        {
            return ExecuteAPICore<T1>(typeName, apiName, ref args, typeof(T2));
        }

        /// <summary>
        /// 外部exeから該当するAPIを呼び出す
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override T1 ExecuteAPI<T1, T2>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 外部exeから該当するAPIを呼び出す(戻り値なし)
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override void ExecuteAPI(string typeName, string apiName, ref object[] args)
        {
            ExecuteAPI<object>(typeName, apiName, ref args);
        }
        /// <summary>
        /// 外部exeから該当するAPIを呼び出す(戻り値なし)
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <remarks>
        /// 送るメッセージはApi呼び出しメッセージになる。必要は引数があれば該当引数配列として渡す。
        /// SetupHelperは受けた情報を通してローカルで利用可能のHandlerからAPIを実行する
        /// </remarks>
        public override void ExecuteAPI(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            ExecuteAPI<object>(typeName, apiName, argTypes, ref args);
        }

        /// <summary>
        /// 外部exeから該当するAPIを呼び出す
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <param name="genericType">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// 外部プロセスで実行するAPI名、型、argumentをRequestDictionaryになる
        /// </remarks>
        private T ExecuteAPICore<T>(string typeName, string apiName, ref object[] args, Type genericType)
        {
            // The request is built even when the helper is not running; it is then simply dropped
            // by the check below.
            var msg = ApiHandler.CreateRequestDictionary(typeName, apiName, args, genericType);
            // SetupHelperが起動に失敗した場合
            if (string.IsNullOrEmpty(SetupHelperPath) || !isSetupHelperExecuted)
            {
                return default(T);
            }

            // The per-API timeout comes from AdminApiDictionary, where
            // CnwwapiCreateProcessForLongTime uses TimeoutInfiniteForReadStream, so that one call
            // can block for as long as the helper runs.
            if (!SetupHelperWrapperDictionaries.AdminApiDictionary.TryGetValue(apiName, out int timeout))
            {
                return default(T);
            }
            // Here the helper is the pipe server and this process is the client, the reverse of
            // the admin handler, so a single running helper serves every call in turn.
            var resMsg = NamedPipeClientHandler.SendDataAndGetResponse(CoreConstants.PipeServerName, msg, timeout);
            try
            {
                // A cast failure or a missing reply gives default(T), exactly as in the admin
                // handler.
                var returnValue = resMsg?.ContainsKey(CoreConstants.ProcessCommReturn) == true ? (T) resMsg[CoreConstants.ProcessCommReturn] : default(T);
                // If the reply has a params entry that is not an object[], args becomes null
                // rather than keeping the values the caller passed in.
                args = resMsg?.ContainsKey(CoreConstants.ProcessCommParams) == true ? resMsg[CoreConstants.ProcessCommParams] as object[] : args;
                return returnValue;
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog(e.Message, CrossModelHandler.GetCurrentMethodName(), CrossModelHandler.GetCurrentFilePathName());
                return default(T);
            }
        }
    }
}
