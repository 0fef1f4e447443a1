namespace Selnevel.IJ.USetup.AppModel.Properties
{
    /// <summary>
    ///  Names of the parameters passed on exit.
    /// </summary>
    public enum ExitParamName
    {
        /// <summary>
        /// Default value, so an unset or zero-initialized key maps here rather than to a real
        /// parameter.
        /// </summary>
        Unknown,
        /// <summary>
        /// The key consumers look up in the exit dictionary for the integration folder's name.
        /// </summary>
        IntegrationFolderName
    }
}
