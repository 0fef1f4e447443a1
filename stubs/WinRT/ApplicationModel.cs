// Stand-in for WinRT's Windows.ApplicationModel (the store app's package identity), which exists only
// inside a packaged Windows app. The identity here has fixed plain names.
namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        public static Package Current { get; } = new Package();

        public PackageId Id { get; } = new PackageId();
    }

    public sealed class PackageId
    {
        public string Name { get; } = "SmartConnect";

        public string FamilyName { get; } = "SmartConnect_stub";

        public PackageVersion Version { get; } = new PackageVersion { Major = 1, Minor = 0, Build = 0, Revision = 0 };
    }

    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }
}
