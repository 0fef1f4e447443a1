using System;

namespace Selnevel.IJ.Common.App.Properties
{
    /// <summary>
    /// Constants of the application layer.
    /// </summary>
    public static class CommonAppConstants
    {
        /// <summary>
        /// The user's roaming application data folder.
        /// </summary>
        public static string RoamingDirectryPath { get; } = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
    }
}
