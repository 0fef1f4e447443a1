/*
 * Builds usage records for ALM tags, handing the tag name, an optional function that makes update
 * values, and the USetup tag-name list to the base class. The constructor rejects any name for
 * which IsAlmTagName fails. The static factories turn that rejection into null, so callers can
 * skip unknown tags without handling exceptions.
 */
using System;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.USetup.WPF.AppModel.ALM;

namespace Selnevel.IJ.USetup.AppModel.ALM
{
    /// <summary>
    /// USetup で発行する ALM タグコード
    /// </summary>
    public class USetupAlmUsageInfo : AlmUsageInfoBase
    {
        /// <summary>
        /// ALM アクセス用
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <param name="updateFunc">更新値作成用関数</param>
        public USetupAlmUsageInfo(string almTagName, Func<object, object> updateFunc)
            : base(almTagName, updateFunc, USetupAlmTags.AllAlmTagNameList)
        {
            // ALMタグ名の一致チェック処理
            if (!IsAlmTagName())
            {
                // Thrown after the base constructor has run, so an instance with an unrecognised
                // name never reaches callers, and CreateInstance depends on this exception type.
                throw new ArgumentException("'almTagName' は ALMタグ名として定義されていません", nameof(almTagName));
            }
        }

        /// <summary>
        /// ALM値を生成して更新
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <param name="almValue">ALM値</param>
        public static void CreateAndUpdate(string almTagName, object almValue)
        {
            // The null-conditional call makes an unknown tag name a silent no-op rather than an
            // error.
            CreateInstance(almTagName)?.UpdateByValue(almValue);
        }

        /// <summary>
        /// 更新関数を指定して解析クラスを作成する
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <param name="updateFunc">更新関数</param>
        /// <returns>用途情報クラス</returns>
        public static USetupAlmUsageInfo CreateInstance(string almTagName, Func<object, object> updateFunc)
        {
            try
            {
                return new USetupAlmUsageInfo(almTagName, updateFunc);
            }
            catch (ArgumentException)
            {
                // Only ArgumentException becomes null, so other exceptions from the base
                // constructor still propagate.
                return null;
            }
        }

        /// <summary>
        /// 解析クラスを作成する
        /// </summary>
        /// <param name="almTagName">ALMタグ名</param>
        /// <returns>用途情報クラス</returns>
        public static USetupAlmUsageInfo CreateInstance(string almTagName)
        {
            // No update function is supplied, which is the form CreateAndUpdate uses before
            // calling UpdateByValue.
            return CreateInstance(almTagName, null);
        }
    }
}
