/*
 * Holds the IUSetupViewSettings instance in a settable static property; nothing here creates it,
 * so it stays null until assigned.
 */
using Selnevel.IJ.USetup.App.Properties;

namespace Selnevel.IJ.USetup.View.Properties
{
    /// <summary>
    /// 読込んだ設定値を管理するクラス
    /// </summary>
    /// <remarks>
    /// 設定値読込処理の保守性向上のため、設定値はStaticメソッドだけでアクセスするよう統一し、
    /// クラスのインスタンスの取得はこの段階で行い、以降の処理ではstaticメソッドのみ使用する。
    /// </remarks>
    public static class USetupViewSettings
    {
        public static IUSetupViewSettings Settings { get; set; }
    }
}
