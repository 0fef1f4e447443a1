using System;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// Runs a wrapper API given by the name of its interface and its own name. The arguments go in args and the
    /// values the API gives back through ref and out parameters come back in it; argTypes picks an overload, and
    /// T2 closes a generic API.
    /// </summary>
    public interface IApiHandler
    {
        T ExecuteAPI<T>(string typeName, string apiName, ref object[] args);

        T ExecuteAPI<T>(string typeName, string apiName, Type[] argTypes, ref object[] args);

        T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args);

        T1 ExecuteAPI<T1, T2>(string typeName, string apiName, Type[] argTypes, ref object[] args);
    }

    /// <summary>
    /// Runs the wrapper APIs that need the setup helper process (elevated, or outside the package) there.
    /// </summary>
    public interface ISetupHelperCommHandler : IApiHandler
    {
        /// <summary>
        /// The folder of the helper exe.
        /// </summary>
        string SetupHelperPath { get; }

        /// <summary>
        /// Whether the API is run in the helper.
        /// </summary>
        bool IsTargetAPI(string apiName);

        bool RunAs();

        bool Close();
    }
}
