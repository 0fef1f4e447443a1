using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// A screen whose arrow keys move the keyboard focus to the next control in that direction.
    /// </summary>
    public class DirectionFocusUserControl : UserControl
    {
        /// <summary>
        /// The preview event tunnels from this control down, so the arrow keys are seen before the
        /// focused child handles them.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Keys already handled above are left alone.
            if (e.Handled || !(Keyboard.FocusedElement is UIElement focused))
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Left:
                    // Handled only when focus really moved, so with no control that way the
                    // focused control still gets the key.
                    e.Handled = focused.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
                    break;
                case Key.Right:
                    e.Handled = focused.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                    break;
                case Key.Up:
                    e.Handled = focused.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                    break;
                case Key.Down:
                    e.Handled = focused.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    break;
            }
        }
    }
}
