using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// Sets window styles the WPF window properties do not offer.
    /// </summary>
    public static class WindowStyler
    {
        private const int GWL_STYLE = -16;

        private const int WS_MAXIMIZEBOX = 0x00010000;

        private const int WS_MINIMIZEBOX = 0x00020000;

        private const int WS_THICKFRAME = 0x00040000;

        private const uint SC_CLOSE = 0xF060;

        private const uint MF_BYCOMMAND = 0x0000;

        private const uint MF_GRAYED = 0x0001;

        /// <summary>
        /// The window's handle; it is created when the window has none yet.
        /// </summary>
        public static IntPtr GetWindowHandle(Window window)
        {
            return new WindowInteropHelper(window).EnsureHandle();
        }

        /// <summary>
        /// Takes the minimize and maximize buttons off the caption; the close button stays.
        /// </summary>
        public static void HideCaptionButton(Window window)
        {
            ChangeStyle(window, 0, WS_MINIMIZEBOX | WS_MAXIMIZEBOX);
        }

        /// <summary>
        /// Keeps the user from resizing the window by its border.
        /// </summary>
        public static void DisableScaling(Window window)
        {
            ChangeStyle(window, 0, WS_THICKFRAME);
        }

        /// <summary>
        /// Enables or greys out the caption's close button (and Alt+F4) once the window has a handle.
        /// </summary>
        public static void SetCloseButtonEnabled(Window window, bool isEnabled)
        {
            var handle = new WindowInteropHelper(window).Handle;
            if (handle == IntPtr.Zero)
            {
                return;
            }

            EnableMenuItem(GetSystemMenu(handle, false), SC_CLOSE, MF_BYCOMMAND | (isEnabled ? 0 : MF_GRAYED));
        }

        private static void ChangeStyle(Window window, int add, int remove)
        {
            var handle = GetWindowHandle(window);
            SetWindowLong(handle, GWL_STYLE, (GetWindowLong(handle, GWL_STYLE) | add) & ~remove);
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
    }
}
