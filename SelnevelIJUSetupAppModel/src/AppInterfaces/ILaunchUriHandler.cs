using System.Collections.Generic;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.AppInterfaces
{
    /// <summary>
    /// Responsible for handling launching uri.
    /// </summary>
    public interface ILaunchUriHandler
    {
        /// <summary>
        /// Launch ULURU.
        /// </summary>
        /// <param name="exitParams">A dictionary containing parameters.</param>
        void LaunchUluru(IReadOnlyDictionary<ExitParamName, object> exitParams);
    }
}
