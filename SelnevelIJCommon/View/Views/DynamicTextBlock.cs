using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// A text block that can take the keyboard focus.
    /// </summary>
    public class DynamicTextBlock : TextBlock
    {
        static DynamicTextBlock()
        {
            FocusableProperty.OverrideMetadata(typeof(DynamicTextBlock), new FrameworkPropertyMetadata(true));
        }
    }
}
