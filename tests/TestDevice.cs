using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Xunit;

// The stand-in's state and Member's error code are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talvavel.SystemAPI.Tests
{
    /// <summary>
    /// Gives the tests a device of their own: device.txt in a fresh folder, with the Bluetooth
    /// storage and the handheld's store beside it, named to the stand-in before its first call.
    /// </summary>
    static class TestDevice
    {
        public const int ERROR_NOSPACE = 2;
        public const int ERROR_PARAMETER = 4;
        public const int ALLERROR = -1;

        public static string Folder;

        [DllImport("libc.so.6")]
        private static extern int setenv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void Create()
        {
            Folder = Path.Combine(Path.GetTempPath(), "systemapi-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "store"));
            Directory.CreateDirectory(Path.Combine(Folder, "share", "docs"));
            Directory.CreateDirectory(Path.Combine(Folder, "share", "inbox"));
            File.WriteAllText(Path.Combine(Folder, "share", "docs", "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(Folder, "share", "docs", "b.txt"), "bravo!");
            string file = Path.Combine(Folder, "device.txt");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "device.txt"), file);
            // The stand-in reads the native environment, which Environment.SetEnvironmentVariable
            // does not change on Linux.
            setenv("SYSTEMMOBILE_DEVICE", file, 1);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Folder, true);
        }
    }
}
