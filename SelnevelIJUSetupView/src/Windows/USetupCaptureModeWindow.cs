using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.USetup.View
{
    /// <summary>
    /// The window of the capture mode (/CAPTURE): the screens, popups and message boxes with their screen IDs,
    /// and the language they are shown in.
    /// </summary>
    public class USetupCaptureModeWindow : Window
    {
        /// <param name="viewModelScreenIds">View model name to screen ID.</param>
        /// <param name="popupScreenIds">Popup type to screen ID.</param>
        /// <param name="messageBoxScreenIds">Message box type to screen ID.</param>
        /// <param name="viewModelUseCaseTypes">View model type to its use case types.</param>
        /// <param name="changeAppSettings">Sets the language (LCID) of the texts.</param>
        public USetupCaptureModeWindow(IReadOnlyDictionary<string, string> viewModelScreenIds, IReadOnlyDictionary<object, string> popupScreenIds,
            IReadOnlyDictionary<object, string> messageBoxScreenIds, IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypes, Action<int> changeAppSettings)
        {
            Title = "USetup capture";
            var language = new TextBox { Text = CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture), Width = 80 };
            var apply = new Button { Content = "Language", Margin = new Thickness(4, 0, 0, 0) };
            apply.Click += (sender, e) =>
            {
                if (int.TryParse(language.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var langID))
                {
                    changeAppSettings?.Invoke(langID);
                }
            };

            var screens = new ListBox
            {
                ItemsSource = viewModelScreenIds.Select(p => $"{p.Value}\t{p.Key} ({viewModelUseCaseTypes.FirstOrDefault(t => t.Key.Name == p.Key).Value?.Count() ?? 0} use cases)")
                    .Concat(popupScreenIds.Select(p => $"{p.Value}\t{p.Key}"))
                    .Concat(messageBoxScreenIds.Select(p => $"{p.Value}\t{p.Key}"))
                    .ToList(),
            };
            var bar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            bar.Children.Add(language);
            bar.Children.Add(apply);
            var root = new DockPanel();
            DockPanel.SetDock(bar, Dock.Top);
            root.Children.Add(bar);
            root.Children.Add(screens);
            Content = root;
        }
    }
}
