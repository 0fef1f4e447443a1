/*
 * Converts lengths between screen pixels and inches, millimeters and micrometers, assuming a fixed
 * 96 dots per inch and using 2.54 cm per inch as the bridge. Pixel conversions always go through
 * inches first. ConvertFromMicrometer converts among the physical units without touching pixels,
 * and CalcBasedResolutionValue rescales a dot count from another resolution to 96 dpi. Unit types
 * without a case yield 0 rather than throwing, and GetAccuracy supplies the number of decimal
 * places to show for a unit.
 */
using System;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// 単位サイズ換算ロジック
    /// </summary>
    public static class SizeUnitConvertUtil
    {
        /// <summary>インチあたりのドット数</summary>   
        public const double DOT_PER_INCH = 96d;

        /// <summary>インチあたりのcm</summary>   
        public const double INCH_SIZE = 2.54;

        /// <summary>cm換算</summary>
        public const double CENTI_SIZE = 10d;

        /// <summary>ミクロからミリの換算単位</summary>
        public const double MICRO_TO_MILLI = 0.001;

        /// <summary>ミリからメートルの換算単位</summary>
        public const double MILLI_TO_METRE = 0.001;

        /// <summary>decimal表示 インチ perviewDigit</summary>
        public const double INCH_DECIMAL_VIEW_DIGIT = 0.01;

        /// <summary>小数点以下の桁数 INCH</summary>
        public const int INCH_DIGIT = 2;

        /// <summary>decimal表示 ミリ perviewDigit</summary>
        public const double MILLI_DECIMAL_VIEW_DIGIT = 0.1;

        /// <summary>小数点以下の桁数 MILLI</summary>
        public const int MILLI_DIGIT = 1;

        /// <summary>decimal表示 ミリ デフォルト</summary>
        public const double DEFAULT_DECIMAL_VIEW_DIGIT = 1d;

        /// <summary>
        /// ピクセル→単位系へ変換
        /// </summary>
        /// <param name="value">変換対象の値</param>
        /// <param name="destinationTypes">変換後単位</param>
        /// <returns>換算後の値</returns>
        public static double ConvertFromPixel(double value, SizeUnitTypes destinationTypes)
        {
            double ret = 0;

            // 単位系に変換
            switch (destinationTypes)
            {
                /* ピクセル→インチ */
                case SizeUnitTypes.Inch:
                    // 96 pixels is exactly one inch, and 48 pixels gives 0.5.
                    ret = value / DOT_PER_INCH;
                    break;
                /* ピクセル→ミリ */
                case SizeUnitTypes.Millimeter:
                    // Converts pixels to inches, inches to centimeters, then multiplies by 10 for
                    // millimeters, so 96 px gives 1 × 2.54 × 10 = 25.4 mm.
                    ret = ((value / DOT_PER_INCH) * INCH_SIZE) * CENTI_SIZE;
                    break;
                /* ピクセル→ミクロ */
                case SizeUnitTypes.Micrometer:
                    // Multiplying centimeters by 10000 gives micrometers, so 96 px gives about
                    // 25400.
                    ret = ((value / DOT_PER_INCH) * INCH_SIZE) * 10000;
                    break;

                // Any other unit leaves ret at 0.
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// ピクセル→ミリ→小数点第1位切り捨て
        /// </summary>
        /// <param name="pixel">ピクセルでの値</param>
        public static double ToOneTenthMmFloor(double pixel)
        {
            // ピクセル→mmに変換 小数点第1位切り捨て
            var mm = ((pixel / DOT_PER_INCH) * INCH_SIZE) * CENTI_SIZE * CENTI_SIZE;
            // The two CENTI_SIZE factors scale centimeters to tenths of a millimeter, so the
            // result counts 0.1 mm steps. For example, 1 px is about 2.6458 tenths, which floors
            // to 2.
            return Math.Floor(mm);
        }

        /// <summary>
        /// ピクセル→ミリ→小数点第1位繰り上げ
        /// </summary>
        /// <param name="pixel">ピクセルでの値</param>
        public static double ToOneTenthMmCeiling(double pixel)
        {
            // ピクセル→mmに変換 小数点第1位繰り上げ
            var mm = ((pixel / DOT_PER_INCH) * INCH_SIZE) * CENTI_SIZE * CENTI_SIZE;
            // This computes the same value as ToOneTenthMmFloor before rounding, but rounds up
            // instead, so 1 px (about 2.6458 tenths) becomes 3.
            return Math.Ceiling(mm);
        }

        /// <summary>
        /// 単位系→ピクセルへ変換
        /// </summary>
        /// <param name="value">変換対象の値</param>
        /// <param name="originalTypes">変換前単位</param>
        /// <returns>換算後の値</returns>
        public static double ConvertToPixel(double value, SizeUnitTypes originalTypes)
        {
            double ret = 0;

            // 単位系に変換
            switch (originalTypes)
            {
                /* インチ→ピクセル */
                case SizeUnitTypes.Inch:
                    ret = value * DOT_PER_INCH;
                    break;
                /* ミリ→ピクセル */
                case SizeUnitTypes.Millimeter:
                    // This is the inverse of the millimeter case in ConvertFromPixel: 25.4 mm × 96
                    // / 2.54 / 10 gives 96 px.
                    ret = ((value * DOT_PER_INCH) / INCH_SIZE) / CENTI_SIZE;
                    break;
                /* ミクロ→ピクセル */
                case SizeUnitTypes.Micrometer:
                    // Dividing by 2.54 and 10 treats the value as millimeters, so MICRO_TO_MILLI
                    // first scales micrometers down to millimeters; 25400 µm gives 96 px.
                    ret = ((value * DOT_PER_INCH) / INCH_SIZE) / CENTI_SIZE * MICRO_TO_MILLI;
                    break;

                // Unknown units return 0.
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 値を別の解像度で換算し直し、別単位で換算する
        /// </summary>
        /// <param name="orgResolution">基準の解像度</param>
        /// <param name="value">単位system値</param>
        /// <returns>指定解像度で再換算したpixel値</returns>
        public static double CalcBasedResolutionValue(double orgResolution, double value)
        {
            // ゼロ割判定
            if (orgResolution == 0)
            {
                // Double division by zero would yield infinity or NaN rather than throwing, so
                // this check is the only guard. Note that it rejects only an exact zero.
                throw new Exception("Zero Division");
            }

            // Rescales a count taken at orgResolution dots per inch to 96 dpi. For example, 600
            // dots at 300 dpi is 2 inches, which gives 192.
            double ret = value / orgResolution * DOT_PER_INCH;

            return ret;
        }

        /// <summary>
        /// マイクロ→任意の単位換算
        /// </summary>
        /// <param name="value">単位system値</param>
        /// <param name="destinationTypes">変換後単位</param>
        /// <returns>変換後の単位system値</returns>
        public static double ConvertFromMicrometer(double value, SizeUnitTypes destinationTypes)
        {
            double ret = 0;

            switch (destinationTypes)
            {
                /* ミクロ→インチ */
                case SizeUnitTypes.Inch:
                    // Converts micrometers to millimeters, then centimeters, then inches: 25400 µm
                    // gives 25.4 mm, then 2.54 cm, then 1 inch.
                    ret = (value * MICRO_TO_MILLI / CENTI_SIZE / INCH_SIZE);
                    break;
                /* ミクロ→ミリ */
                case SizeUnitTypes.Millimeter:
                    ret = value / 1000;
                    break;
                /* ミクロ→ミクロ */
                case SizeUnitTypes.Micrometer:
                    ret = value;
                    break;
            }

            // The switch has no default case, so any other unit returns 0.
            return ret;
        }

        /// <summary>
        /// 変換単位毎の小数点以下の桁取得
        /// </summary>
        /// <param name="unitType">取得単位</param>
        /// <returns>小数点以下の桁</returns>
        public static int GetAccuracy(SizeUnitTypes unitType)
        {
            // Inch gets 2 decimal places, matching INCH_DECIMAL_VIEW_DIGIT of 0.01. Every other
            // unit, Micrometer included, gets the millimeter setting of 1.
            var ret = SizeUnitConvertUtil.MILLI_DIGIT;
            switch (unitType)
            {
                case SizeUnitTypes.Inch:
                    ret = SizeUnitConvertUtil.INCH_DIGIT;
                    break;
                case SizeUnitTypes.Millimeter:
                default:
                    ret = SizeUnitConvertUtil.MILLI_DIGIT;
                    break;
            }

            return ret;
        }
    }
}
