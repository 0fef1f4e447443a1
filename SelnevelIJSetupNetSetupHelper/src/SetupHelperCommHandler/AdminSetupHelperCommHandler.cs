using System;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.SetupHelper.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Net.SetupHelper.SetupHelperCommHandler
{
    /// <summary>
    /// Managementer権限が必要なAPIを実行するHandler
    /// </summary>
    /// <remarks>
    /// Managementer権限は管理者ユーザーとStandardユーザーの昇格に必要なパスワードにより認証が行われる
    /// </remarks>
    /// <seealso cref="IApiHandler" />
    public class AdminSetupHelperCommHandler : SetupHelperCommHandlerBase
    {
        /// <summary>
        /// Gets Arguments loader and Arguments start.
        /// </summary>
        protected override string FirstArg { get; } = SetupHelperConstants.SETUP_HELPER_EXEPARAM_ADMIN;

        public AdminSetupHelperCommHandler(Func<string> getExePath) : base(getExePath)
        {
        }
        /// <summary>
        /// Check whether the apiName Arguments is targeted Api
        /// </summary>
        /// <param name="apiName">APIName</param>
        /// <returns>Bool:apiName is target API or not</returns>
        public override bool IsTargetAPI(string apiName)
        {
            // The admin handler accepts only names in OutPackageApiDictionary, and EecuteAPICore
            // reads its timeout from that same dictionary, so a name added here must also carry a
            // timeout there or every call to it returns default.
            return SetupHelperWrapperDictionaries.OutPackageApiDictionary?.ContainsKey(apiName) ?? false;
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
            // A null genericType sends an empty value after the /GENERIC switch.
            return EecuteAPICore<T>(typeName, apiName, ref args, null);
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
            // Only the overloads without argTypes are carried over the command line, so callers
            // that pass argument types get NotSupportedException.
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
            // Only the Name of T2 is sent, not its namespace or assembly, so the helper must
            // resolve that short name on its own.
            return EecuteAPICore<T1>(typeName, apiName, ref args, typeof(T2));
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
            // The result is read as object and thrown away; out values still come back through
            // args.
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
        /// API名、型、argument、networkの中のデータを以下のように外部ファイルに転送し、Setuphelperと通信をして実行結果を受け取る。
        /// ・転送するコマンドは[APP_PID] [ADMIN] [TYPE:{type}] [API:{api}]
        /// [PARAMS:{param1}:{param2}:{param3}...]例:C:\プロジェクト\SetupHelper.exe 2256 /ADMIN TYPE:CNWWAPI API:CnwwapiIsExistsRegKey
        /// [GENERIC:{type}]
        /// PARAMSは引数の配列でnullの場合は入れない
        /// Genericは足りない場合は適用しない
        /// </remarks>
        private T EecuteAPICore<T>(string typeName, string apiName, ref object[] args, Type genericType)
        {
            // Each call starts a new elevated helper and a new pipe server, and disposing the
            // handler closes the pipe once this call ends.
            using (INamedPipeServerHandler handler = new NamedPipeServerHandler())
            {
                // PipeServer生成
                if (!handler.CreateServer(CoreConstants.PipeServerName))
                {
                    // If the pipe server cannot be created, the helper is never started, so no
                    // process is left waiting on a pipe that does not exist.
                    return default(T);
                }
                // 要求メッセージ送信
                if (!SendRequest(typeName, apiName, args, genericType))
                {
                    // The server must exist before the helper starts, because the helper connects
                    // back as soon as it runs; if the elevation prompt is refused, RunAs returns
                    // false and the call returns default.
                    return default(T);
                }

                // This waits at most TimeoutForSetupHelperComm, which is 10000 ms, for the helper
                // to connect.
                if (!handler.WaitForConnection(SetupHelperConstants.TimeoutForSetupHelperComm))
                {
                    return default(T);
                }

                // The starting value is always overwritten by TryGetValue, so the read timeout
                // comes only from the dictionary entry.
                int timeout=CoreConstants.TimeoutForReadStream;
                if (!SetupHelperWrapperDictionaries.OutPackageApiDictionary.TryGetValue(apiName, out timeout))
                {
                    return default(T);
                }
                // 応答受信
                var resMsg = handler.ReadFromStream(timeout);
                try
                {
                    // The cast throws if the returned object is not a T, and the catch turns that
                    // into default; a reply that is missing or has no return entry also gives
                    // default without throwing.
                    var returnValue = resMsg?.ContainsKey(CoreConstants.ProcessCommReturn) == true ? (T)resMsg[CoreConstants.ProcessCommReturn] : default(T);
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

        /// <summary>
        /// 新プロセスにデータ送信(アプリプロセスのPID、APIの型名、API名)
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <param name="genericType">The type name.</param>
        /// <returns>The type name.</returns>
        private bool SendRequest(string typeName, string apiName, object[] args, Type genericType)
        {
            return RunAs(CreateArgs(typeName, apiName, args, genericType));
        }

        /// <summary>
        /// create args (SecondArgs)
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <param name="genericType">The type name.</param>
        /// <returns>The type name.</returns>
        /// <remarks>
        /// アプリケーションのプロセスIDとアクション対象、要求アクションを含めて、2番目のプロセス起動に必要な引数を作る
        /// </remarks>
        private static string CreateArgs(string typeName, string apiName, object[] args, Type genericType)
        {
            // With a process ID of 2256, typeName CNWWAPI and apiName CnwwapiSetRegValue, the
            // result is "/ID:2256 /TYPE:CNWWAPI /API:CnwwapiSetRegValue /GENERIC:".
            var strPid = $"{SetupHelperConstants.SETUP_HELPER_EXEPARAM_ID}:{CoreConstants.AppProcessID}";
            var strType = $"{SetupHelperConstants.SETUP_HELPER_EXEPARAM_TYPE}:{typeName}";
            var strApi = $"{SetupHelperConstants.SETUP_HELPER_EXEPARAM_API}:{apiName}";
            var strGenericType = $"{SetupHelperConstants.SETUP_HELPER_EXEPARAM_GENERIC}:{genericType?.Name}";

            // When args is null, the /PARAMS switch is left out entirely rather than sent empty.
            if (args==null)
            {
                return $"{strPid} {strType} {strApi} {strGenericType}";
            }

            // The parameters are quoted as one token so that spaces inside the joined values are
            // not split apart; a quote character inside a value would still break this quoting.
            var strParams = SetupHelperConstants.SETUP_HELPER_EXEPARAM_PARAMS + ":" + GeneralPurposeOperator.JoinString(args, CoreConstants.ApiArgsDelimiters);
            // Trailing backslashes are doubled so that they stay literal before the closing quote.
            strParams += new string('\\', strParams.Length - strParams.TrimEnd('\\').Length);
            return $"{strPid} {strType} {strApi} \"{strParams}\" {strGenericType}";
        }
    }
}
