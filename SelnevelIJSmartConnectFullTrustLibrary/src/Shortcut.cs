/*
 * Writes an Internet Shortcut (.url) file to the current user's desktop from a dictionary holding
 * a display name, a target URL and a numbering flag. MakeShortcut turns the name into a valid file
 * name, picks the path either directly or through GetAvailableShortcutPath, and writes a two-line
 * [InternetShortcut] body. Failures are only traced, including a missing key, a non-dictionary
 * param or running out of numbered names. The caller always receives null.
 */
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// ショートカット生成処理クラス
    /// </summary>
    public class Shortcut : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "MakeShortcut":
                    ret = this.MakeShortcut(param);
                    break;

                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// ショートカット生成
        /// </summary>
        private object MakeShortcut(object param)
        {
            try
            {
                // If param is not a Dictionary<string, object>, _param is null and the next line
                // throws. A missing key throws KeyNotFoundException, and a missing or non-bool
                // isNumbering throws on the cast. All of these land in the catch below.
                Dictionary<string, object> _param = param as Dictionary<string, object>;
                var name = _param["name"] as string;    //URL名
                var url = _param["url"] as string;      //URL
                var isNumbering = (bool)_param["isNumbering"];      //同名URLがあった場合に連番対応するか

                //URL名からファイル名に使えない文字を置換
                foreach (var c in Path.GetInvalidFileNameChars())
                {
                    // Every invalid file-name character becomes an underscore, so "a/b:c" becomes
                    // "a_b_c" and the name cannot add directories to the desktop path.
                    name = name.Replace(c, '_');
                }
                //デスクトップのパス取得
                var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                //デスクトップにURLファイルパスを格納
                var urlPath = Path.Combine(desktop, name);

                //連番対応する際はファイルパス再格納
                if (isNumbering)
                {
                    urlPath = GetAvailableShortcutPath(urlPath);
                }
                else
                {
                    // Without numbering, ".url" is appended directly, and WriteAllText
                    // overwrites any existing file of that name.
                    urlPath += ".url";
                }
                //URLファイルデータ構築
                var sb = new StringBuilder();
                sb.AppendLine("[InternetShortcut]");
                sb.AppendLine("URL=" + url);            //開くURLファイルの中身

                //URLファイル格納
                File.WriteAllText(urlPath, sb.ToString(), new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// URL生成において、同名連番処理
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="IOException"></exception>
        private static string GetAvailableShortcutPath(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
                throw new ArgumentException("fullPath が空です。");

            string dir = Path.GetDirectoryName(fullPath) ?? "";
            string file = Path.GetFileName(fullPath);

            // 既に拡張子が付いていれば除去してRootNameに
            string rootName = Path.GetFileNameWithoutExtension(file);

            // 先頭は RootName.url
            var first = Path.Combine(dir, $"{rootName}.url");
            if (!File.Exists(first))
                return first;

            // Numbering skips 1. With "Home.url" and "Home 2.url" present, the result is "Home
            // 3.url". When all of 2 through 254 are taken, the IOException below is thrown.
            for (int i = 2; i <= 254; i++)
            {
                string candidate = Path.Combine(dir, $"{rootName} {i}.url");
                if (!File.Exists(candidate))
                    return candidate;
            }

            throw new IOException("同名が 2〜254 まで存在します。別の名前を指定してください。");
        }
    }
}
