namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Host name information.
    /// </summary>
    public interface ICnwidssSetupHostNameInfo
    {
        /// <summary>
        /// DNS4 state.
        /// </summary>
        int Dns4State { get; set; }

        /// <summary>
        /// DNS4 dynamic.
        /// </summary>
        int Dns4Dynamic { get; set; }

        /// <summary>
        /// DNS4 host name.
        /// </summary>
        string Dns4HostName { get; set; }

        /// <summary>
        /// DNS4 domain name.
        /// </summary>
        string Dns4DomainName { get; set; }

        /// <summary>
        /// DNS6 state.
        /// </summary>
        int Dns6State { get; set; }

        /// <summary>
        /// DNS6 dynamic.
        /// </summary>
        int Dns6Dynamic { get; set; }

        /// <summary>
        /// DNS6 MNLADDR dynamic.
        /// </summary>
        int Dns6MnladdrDynamic { get; set; }

        /// <summary>
        /// DNS6 STLSADDR dynamic.
        /// </summary>
        int Dns6StlsaddrDynamic { get; set; }

        /// <summary>
        /// DNS6 STFLADDR dynamic.
        /// </summary>
        int Dns6StfladdrDynamic { get; set; }

        /// <summary>
        /// DNS6 host name same as ipv4.
        /// </summary>
        int Dns6HostNameSameAsIpv4 { get; set; }

        /// <summary>
        /// DNS6 host name.
        /// </summary>
        string Dns6HostName { get; set; }

        /// <summary>
        /// DNS6 domain name.
        /// </summary>
        string Dns6DomainName { get; set; }

        /// <summary>
        /// LLMNR4 state.
        /// </summary>
        int Llmnr4State { get; set; }

        /// <summary>
        /// LLMNR4 name.
        /// </summary>
        string Llmnr4Name { get; set; }

        /// <summary>
        /// LLMNR6 info state.
        /// </summary>
        int Llmnr6InfoState { get; set; }

        /// <summary>
        /// LLMNR6 info name.
        /// </summary>
        string Llmnr6InfoName { get; set; }
    }
}
