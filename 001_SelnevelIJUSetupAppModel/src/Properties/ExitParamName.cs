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
        /// The misspelled name is the key consumers look up in the exit dictionary; renaming it
        /// breaks every caller that names it.
        /// </summary>
        IntegrationFolderName
    }
}
