/*
 * Holds a replaceable screen-ID lookup that view models query by class or enum name.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    // MSetup::ViewModelDictionariesの実装版
    // 取得出来ない場合、初回のままの物にする
    public static class USetupViewModelDictionaries
    {
        public static IUSetupViewModelDictionaries Dictionaries { get; set; }

        /// <summary>
        /// Null while Dictionaries is unset.
        /// </summary>
        internal static IReadOnlyDictionary<string, string>  AllScreenIdDictionary => Dictionaries?.AllScreenIdDictionary;
    }
}
