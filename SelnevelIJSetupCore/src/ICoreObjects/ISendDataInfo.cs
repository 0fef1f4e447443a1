namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The user's consent to sending information (service, analysis), kept in the shared storage.
    /// </summary>
    public interface ISendDataInfo
    {
        /// <summary>
        /// Version of the terms agreed to.
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// The answer to the age check (over 14), where the user's locale asks for it; null when not asked.
        /// </summary>
        bool? IsVerifyAgeOver14 { get; set; }

        bool IsAgreeService { get; set; }

        bool IsAgreeAnalysis { get; set; }

        bool IsAgreeSendGAforInstalledApps { get; }

        bool IsAgreeSendALM { get; }

        bool IsAgreeServiceAndAnalysis { get; }

        /// <summary>
        /// The ALM library the usage log goes through.
        /// </summary>
        string AlmLibPath { get; set; }
    }
}
