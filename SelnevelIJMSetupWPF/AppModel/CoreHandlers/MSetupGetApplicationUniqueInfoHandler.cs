using System;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// What the downloads need of the setup: its name for the proxy credentials (also the HTTP user agent), the
    /// window that owns the proxy dialog and the dialog's texts.
    /// </summary>
    public class MSetupGetApplicationUniqueInfoHandler : IGetApplicationUniqueInfoHandler
    {
        private readonly string proxyName;
        private readonly Func<IntPtr> getWindowHandle;
        private readonly Func<string> getTitle;
        private readonly Func<string> getMessage;

        /// <param name="proxyName">The setup's name for its proxy credentials.</param>
        /// <param name="getWindowHandle">Gives the main window's handle.</param>
        /// <param name="getTitle">Gives the proxy dialog's title in the current language.</param>
        /// <param name="getMessage">Gives the proxy dialog's message in the current language.</param>
        public MSetupGetApplicationUniqueInfoHandler(string proxyName, Func<IntPtr> getWindowHandle, Func<string> getTitle, Func<string> getMessage)
        {
            this.proxyName = proxyName;
            this.getWindowHandle = getWindowHandle;
            this.getTitle = getTitle;
            this.getMessage = getMessage;
        }

        public string GetApplicationProxyName() => this.proxyName;

        public IntPtr GetWindowHandle() => this.getWindowHandle?.Invoke() ?? IntPtr.Zero;

        public void GetProxyDialogMessages(out string title, out string message)
        {
            title = this.getTitle?.Invoke();
            message = this.getMessage?.Invoke();
        }
    }
}
