namespace Selnevel.IJ.USetup.App.Launch
{
    /// <summary>
    /// A parameter of the command line: its name and value.
    /// </summary>
    internal class USetupExeParam
    {
        private USetupExeParam(ExeParamName paramName, string paramValue)
        {
            ParamName = paramName;
            ParamValue = paramValue ?? string.Empty;
        }

        public ExeParamName ParamName { get; }

        public string ParamValue { get; }

        public static USetupExeParam CreateInstance(ExeParamName paramName, string paramValue) => new USetupExeParam(paramName, paramValue);

        /// <summary>
        /// "Name=value".
        /// </summary>
        public override string ToString() => $"{ParamName}={ParamValue}";
    }
}
