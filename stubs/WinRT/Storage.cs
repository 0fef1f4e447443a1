// Stand-in for WinRT's Windows.Storage.ApplicationData: the package's folders live under
// ~/.local/share/SelnevelStub/<package name>/ and its local settings, which last across processes as the
// real ones do, in the file LocalSettings.txt there: one "name=value" a line, values given back as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        private static readonly string root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SelnevelStub", ApplicationModel.Package.Current.Id.Name);

        public static ApplicationData Current { get; } = new ApplicationData();

        public ApplicationDataContainer LocalSettings { get; } = new ApplicationDataContainer(Path.Combine(root, "LocalSettings.txt"));

        public StorageFolder LocalFolder { get; } = new StorageFolder(Path.Combine(root, "LocalState"));

        public StorageFolder LocalCacheFolder { get; } = new StorageFolder(Path.Combine(root, "LocalCache"));

        public StorageFolder TemporaryFolder { get; } = new StorageFolder(Path.Combine(root, "TempState"));
    }

    public sealed class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string path)
        {
            Values = new SettingsFile(path);
        }

        public IDictionary<string, object> Values { get; }
    }

    /// <summary>The settings file, read again before each value is read or written, written after each write.</summary>
    internal sealed class SettingsFile : Dictionary<string, object>, IDictionary<string, object>
    {
        private readonly string path;

        internal SettingsFile(string path)
        {
            this.path = path;
        }

        object IDictionary<string, object>.this[string key]
        {
            get
            {
                Load();
                return this[key];
            }
            set
            {
                Load();
                this[key] = value;
                File.WriteAllLines(path, this.Select(setting => $"{setting.Key}={setting.Value}"));
            }
        }

        private void Load()
        {
            Clear();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    this[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path)
        {
            Path = Directory.CreateDirectory(path).FullName;
        }

        public string Path { get; }
    }
}
