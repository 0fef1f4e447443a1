using System;
using System.Net;
using System.Threading.Tasks;

using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// SNMP（Simple Network Management Protocol）のLAN接続でプリンタの検索を行うサービスインターフェース
    /// </summary>
    public interface ISnmpLanSearchService
    {
        /// <summary>
        /// プリンタ取得のコールバック
        /// </summary>
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// SNMPメッセージ(UDP unicast)でプリンタを検索する。
        /// 有線と無線プリンタを検索する。
        /// </summary>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        Task<bool> SearchInfraPrintersAsync();

        /// <summary>
        /// SNMPメッセージ(UDP unicast)で無線でプリンタを検索する。
        /// </summary>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        Task<bool> SearchWifiInfraPrintersAsync();

        /// <summary>
        /// SNMPメッセージ(UDP Unicast)で無線で特定プリンタの検索する。
        /// INDEX 0から順番に下記の条件が取得できるまで検索
        /// 上から順番に処理
        /// (1)PrinterModel と ipAddress、MacAddress が0件　　→NO_HIT_PRINTER_DATA　検索終了
        /// (2)PrinterModel が0件で ipAddress または MacAddress が存在する →DIFF_MODEL_OTHER_IP,DIFF_MODEL_OTHER_MAC 継続処理
        /// (3)PrinterModel が存在し、 ipAddress または MacAddress が存在しない→ DIFF_IP,DIFF_MAC 検索終了
        /// (4)ipAddress と MacAddress が異なるプリンタ情報 →HIT_DIFF_PRINTER_DATA 検索終了
        /// (5)ipAddress と MacAddressが同一のプリンタ情報 →HIT_PRINTER_DATA 検索終了
        /// </summary>
        /// <param name="printer">CLSでのプリンター情報</param>
        /// <param name="filter">絞込条件</param>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// SNMPメッセージ(UDP Unicast)で有線で特定プリンタの検索する。
        /// INDEX 0から順番に下記の条件が取得できるまで検索
        /// 上から順番に処理
        /// (1)PrinterModel と ipAddress、MacAddress が0件　　→NO_HIT_PRINTER_DATA　検索終了
        /// (2)PrinterModel が0件で ipAddress または MacAddress が存在する →DIFF_MODEL_OTHER_IP,DIFF_MODEL_OTHER_MAC 継続処理
        /// (3)PrinterModel が存在し、 ipAddress または MacAddress が存在しない→ DIFF_IP,DIFF_MAC 継続処理
        /// (4)ipAddress と MacAddress が異なるプリンタ情報 →HIT_DIFF_PRINTER_DATA 検索終了
        /// (5)ipAddress と MacAddressが同一のプリンタ情報 →HIT_PRINTER_DATA 検索終了
        /// </summary>
        /// <param name="printer">CLSでのプリンター情報</param>
        /// <param name="filter">絞込条件</param>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// SNMPメッセージ(UDP unicast)で有線でプリンタを検索する。
        /// </summary>
        /// <returns>処理結果　true:正常　false:エラー</returns>
        Task<bool> SearchWiredInfraPrintersAsync();

        /// <summary>
        /// 接続可能プリンタ情報の取得（ホスト名指定）
        /// </summary>
        /// <param name="hostName">ホスト名</param>
        /// <returns>プリンタ情報、失敗（該当なし）：null</returns>
        IPrinter SearchInfraPrinterByHost(string hostName);

        /// <summary>
        /// 接続可能プリンタ情報の取得（IPアドレス指定）
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        /// <returns>プリンタ情報、失敗（該当なし）：null</returns>
        IPrinter SearchInfraPrinterByIp(IPAddress ipAddress);
    }
}
