/*
 * Exposes the popup-type and message-box lookup tables for both the USetup and MSetup enums
 * through the IUSetupViewDictionaries instance assigned to Dictionaries. Each accessor reads that
 * instance afresh on every call and yields null while it is unset.
 */
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.USetup.View.Properties
{
    public static class USetupViewDictionaries
    {
        /// <summary>
        /// The two MSetup accessors below read PopupTypeDictionary and MessageBoxTypeInfoDictonary
        /// from this same object, so one instance has to supply the tables for both enum families.
        /// </summary>
        public static IUSetupViewDictionaries Dictionaries { get; set; }

        // ポップアップの種類と型を対応付けた辞書のプロパティ
        internal static IReadOnlyDictionary<USetupPopupType, Type> USetupPopupTypeDictionary => Dictionaries?.USetupPopupTypeDictionary;

        // メッセージボックスの種類と情報を対応付けた辞書のプロパティ
        internal static IReadOnlyDictionary<USetupMessageBoxType, IMessageBoxInfo> USetupMessageBoxTypeInfoDictonary => Dictionaries?.USetupMessageBoxTypeInfoDictonary;

        // 2020-03-24 ADD START ポップアップの種類と型を対応付けた辞書のプロパティ
        internal static IReadOnlyDictionary<PopupType, Type> MSetupPopupTypeDictionary => Dictionaries?.PopupTypeDictionary;

        // メッセージボックスの種類と情報を対応付けた辞書のプロパティ
        internal static IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MSetupMessageBoxTypeInfoDictonary => Dictionaries?.MessageBoxTypeInfoDictonary;
        // 2020-03-24 ADD END 
    }
}
