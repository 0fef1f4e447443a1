using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary> 
    /// Data解析・JSON変換解析サービスインターフェース
    /// Mainプロセスにリクエストを送信しレスポンスを受け取ります。
    /// </summary>
    public interface IExecuteApiService
    {
        /// <summary>
        /// Indexで指定されるレスポンス受信Dictionaryを返却します。
        /// </summary>
        /// <param name="typeName">API対象インスタンス格納クラス名</param>
        /// <param name="apiName">対象メソッド</param>
        /// <param name="paramStr">パラメータ文字列</param>
        /// <param name="genericTypeStr">ジェネリック型文字列</param>
        /// <returns>対象メソッド実行時の返却値、key=METHOD_RETURN_VALUE_KEY</returns>
        IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr);

        /// <summary>
        /// オーバーロード：Dictionaryで指定されるレスポンス受信Dictionaryを返却します。 
        /// </summary>
        /// <returns>対象メソッド実行時の返却値、key=METHOD_RETURN_VALUE_KEY</returns>
        IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request);
    }
}
