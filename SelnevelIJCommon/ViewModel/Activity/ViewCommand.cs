using System;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// A command executed on a screen.
    /// </summary>
    public class ViewCommand
    {
        public ViewCommand(string commandName, ViewCommandType commandType)
        {
            CommandName = commandName;
            CommandType = commandType;
            ExecuteTime = DateTime.Now;
        }

        /// <summary>
        /// The command's name: the name given at registration, else the name of the view model
        /// property that holds it.
        /// </summary>
        public string CommandName { get; }

        public ViewCommandType CommandType { get; }

        public DateTime ExecuteTime { get; }
    }
}
