using System;
using System.IO;

namespace Selnevel.Tests.Core
{
    /// <summary>
    /// A device description file for the native stand-in (stubs/native/devices.h), named through
    /// SELNEVEL_DEVICES for the life of the object; the folder holds the stand-in's state file too.
    /// </summary>
    internal sealed class WrappersDevices : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("SELNEVEL_DEVICES");

        public WrappersDevices(string description)
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "selnevel-wrappers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            var file = Path.Combine(this.Folder, "devices.txt");
            File.WriteAllText(file, description);
            Environment.SetEnvironmentVariable("SELNEVEL_DEVICES", file);
        }

        public string Folder { get; }

        /// <summary>
        /// Writes the description again; its time, <paramref name="version"/> seconds ahead, tells the stand-ins
        /// to read it again.
        /// </summary>
        public void Change(string description, int version)
        {
            var file = Path.Combine(this.Folder, "devices.txt");
            File.WriteAllText(file, description);
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(version));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SELNEVEL_DEVICES", this.previous);
            Directory.Delete(this.Folder, true);
        }
    }
}
