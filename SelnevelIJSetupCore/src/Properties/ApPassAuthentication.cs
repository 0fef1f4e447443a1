namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Authentication types of an access point; CheckPasswordFormat uses this to decide the
    /// password length rule.
    /// </summary>
    public enum ApPassAuthentication
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty,

        /// <summary>
        /// 未定義
        /// </summary>
        Other,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown,

        /// <summary>
        /// パスワード不要
        /// </summary>
        None,

        /// <summary>
        /// オープンシステム
        /// </summary>
        Open,

        /// <summary>
        /// 共有キー認証
        /// </summary>
        Shared,

        /// <summary>
        /// WPA/EAP
        /// </summary>
        WpaEap,

        /// <summary>
        /// WPA/PSK
        /// </summary>
        WpaPsk,

        /// <summary>
        /// WPA2/EAP
        /// </summary>
        Wpa2Eap,

        /// <summary>
        /// WPA2/PSK
        /// </summary>
        Wpa2Psk,

        /// <summary>
        /// WPA/WPA2/EAP(混在)
        /// </summary>
        WpaWpa2mixEap,

        /// <summary>
        /// WPA/WPA2/PSK(混在)
        /// </summary>
        WpaWpa2mixPsk,

        /// <summary>
        /// WEP Auto
        /// </summary>
        WepAuto,
        
        /// <summary>
        /// WPA3/EAP(Group256)
        /// </summary>
        Wpa3Eap,

        /// <summary>
        /// WPA3/EAP(Group384)
        /// </summary>
        Wpa3192Eap,

        /// <summary>
        /// WPA3/SAE
        /// </summary>
        Wpa3Sae,

        /// <summary>
        /// WPA2/WPA3/EAP(混在)
        /// </summary>
        Wpa2Wpa3mixEap,

        /// <summary>
        /// WPA2/WPA3/PSK(混在)
        /// </summary>
        Wpa2Wpa3mixPsk,
    }
}
