using System.Reflection;
using System.Resources;
using System.Windows;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// A message box's texts, buttons and image.
    /// </summary>
    public interface IMessageBoxInfo
    {
        /// <summary>
        /// The message text in the current UI culture.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// The caption text in the current UI culture.
        /// </summary>
        string Caption { get; }

        MessageBoxButton Button { get; }

        MessageBoxImage Image { get; }
    }

    /// <summary>
    /// A message box whose texts are looked up by key in the resources class T (a class with a
    /// static ResourceManager, as the resource designer writes them).
    /// </summary>
    public class MessageBoxInfo<T> : IMessageBoxInfo
    {
        private readonly string messageKey;

        private readonly string captionKey;

        public MessageBoxInfo(string messageKey, string captionKey, MessageBoxButton button, MessageBoxImage image)
        {
            this.messageKey = messageKey;
            this.captionKey = captionKey;
            Button = button;
            Image = image;
        }

        public string Message => GetString(messageKey);

        public string Caption => GetString(captionKey);

        public MessageBoxButton Button { get; }

        public MessageBoxImage Image { get; }

        /// <summary>
        /// The text of the key in T's culture (T.Culture when set), or the key itself when T has none.
        /// </summary>
        private static string GetString(string key)
        {
            var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var resourceManager = typeof(T).GetProperty("ResourceManager", flags)?.GetValue(null) as ResourceManager;
            var culture = typeof(T).GetProperty("Culture", flags)?.GetValue(null) as System.Globalization.CultureInfo;
            return resourceManager?.GetString(key, culture) ?? key;
        }
    }
}
