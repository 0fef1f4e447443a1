// Stand-in for WinRT's Windows.Storage.ApplicationData: the package's folders live under
// ~/.local/share/SelnevelStub/<package name>/ and its local settings in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        private static readonly string root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SelnevelStub", ApplicationModel.Package.Current.Id.Name);

        public static ApplicationData Current { get; } = new ApplicationData();

        public ApplicationDataContainer LocalSettings { get; } = new ApplicationDataContainer();

        public StorageFolder LocalFolder { get; } = new StorageFolder(Path.Combine(root, "LocalState"));

        public StorageFolder LocalCacheFolder { get; } = new StorageFolder(Path.Combine(root, "LocalCache"));

        public StorageFolder TemporaryFolder { get; } = new StorageFolder(Path.Combine(root, "TempState"));
    }

    public sealed class ApplicationDataContainer
    {
        public IDictionary<string, object> Values { get; } = new Dictionary<string, object>();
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
