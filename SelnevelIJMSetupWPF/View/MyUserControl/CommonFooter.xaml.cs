using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.MSetup.WPF.View.MyUserControl
{
    /// <summary>
    /// The footer of a screen: the main button (right) and a sub button (left); a button without a text is hidden.
    /// </summary>
    public partial class CommonFooter : UserControl
    {
        /// <summary>
        /// Only null hides the button. An empty string keeps it visible with no text.
        /// </summary>
        public static readonly DependencyProperty MainButtonTextProperty = DependencyProperty.Register(nameof(MainButtonText), typeof(string), typeof(CommonFooter),
            new PropertyMetadata(null, (obj, e) => ((CommonFooter)obj).mainButton.Visibility = e.NewValue == null ? Visibility.Collapsed : Visibility.Visible));

        public static readonly DependencyProperty MainButtonCommandProperty = DependencyProperty.Register(nameof(MainButtonCommand), typeof(ICommand), typeof(CommonFooter));

        public static readonly DependencyProperty SubButtonTextProperty = DependencyProperty.Register(nameof(SubButtonText), typeof(string), typeof(CommonFooter),
            new PropertyMetadata(null, (obj, e) => ((CommonFooter)obj).subButton.Visibility = e.NewValue == null ? Visibility.Collapsed : Visibility.Visible));

        public static readonly DependencyProperty SubButtonCommandProperty = DependencyProperty.Register(nameof(SubButtonCommand), typeof(ICommand), typeof(CommonFooter));

        /// <summary>
        /// The callback runs only on a change, so the button keeps its own enabled state until this
        /// becomes false.
        /// </summary>
        public static readonly DependencyProperty IsMainButtonEnableProperty = DependencyProperty.Register(nameof(IsMainButtonEnable), typeof(bool), typeof(CommonFooter),
            new PropertyMetadata(true, (obj, e) => ((CommonFooter)obj).mainButton.IsEnabled = (bool)e.NewValue));

        /// <summary>
        /// By default, the main button takes the focus once the footer is loaded.
        /// </summary>
        private bool isDefaultFocusOnMain = true;

        public CommonFooter()
        {
            InitializeComponent();
            // These start collapsed because the text callbacks run only when a value changes. A
            // text that is never set would otherwise leave its button showing.
            mainButton.Visibility = Visibility.Collapsed;
            subButton.Visibility = Visibility.Collapsed;
            // The setting is read at load time, so a value set before loading still counts. Loaded
            // fires again if the footer is re-attached, taking the focus again.
            Loaded += (sender, e) =>
            {
                if (IsDefaultFocusOnMain)
                {
                    Keyboard.Focus(mainButton);
                }
            };
        }

        public string MainButtonText
        {
            get => (string)GetValue(MainButtonTextProperty);
            set => SetValue(MainButtonTextProperty, value);
        }

        public ICommand MainButtonCommand
        {
            get => (ICommand)GetValue(MainButtonCommandProperty);
            set => SetValue(MainButtonCommandProperty, value);
        }

        public string SubButtonText
        {
            get => (string)GetValue(SubButtonTextProperty);
            set => SetValue(SubButtonTextProperty, value);
        }

        public ICommand SubButtonCommand
        {
            get => (ICommand)GetValue(SubButtonCommandProperty);
            set => SetValue(SubButtonCommandProperty, value);
        }

        /// <summary>
        /// Whether the main button can be pressed.
        /// </summary>
        public bool IsMainButtonEnable
        {
            get => (bool)GetValue(IsMainButtonEnableProperty);
            set => SetValue(IsMainButtonEnableProperty, value);
        }

        /// <summary>
        /// Whether Enter presses the main button.
        /// </summary>
        public bool IsMainButtonDefault
        {
            // This is a plain property over the button, not a dependency property, so it cannot be
            // bound.
            get => mainButton.IsDefault;
            set => mainButton.IsDefault = value;
        }

        /// <summary>
        /// Whether the main button gets the focus when the footer is shown (and at once when set).
        /// </summary>
        public bool IsDefaultFocusOnMain
        {
            get => isDefaultFocusOnMain;
            set
            {
                isDefaultFocusOnMain = value;
                // Before loading, the Loaded handler applies the focus instead.
                if (value && IsLoaded)
                {
                    Keyboard.Focus(mainButton);
                }
            }
        }

        /// <summary>
        /// Whether the main button stands out as the one to press.
        /// </summary>
        public bool IsPriorityMode
        {
            // The value is read back from the font weight, so a style that makes the button bold
            // also reports true.
            get => mainButton.FontWeight == FontWeights.Bold;
            set => mainButton.FontWeight = value ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
