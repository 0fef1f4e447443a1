namespace Selnevel.IJ.MSetup.WPF.AppModel.Properties
{
    /// <summary>
    /// The kinds of download, each kept in its own folder.
    /// </summary>
    public enum DLProcessType
    {
        LatestXml,
        PassInformationXml,
        Module,
        SmartGS,
        SendDetailXml,
    }

    /// <summary>
    /// The Windows account the wizard runs under, as the companion app reports it.
    /// </summary>
    public enum AccountType
    {
        Other,
        AdminUser,
        StandardUser,
    }
}
