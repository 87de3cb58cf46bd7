using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MINEVEX.Tests
{
    internal static class TestFolder
    {
        /// <summary>
        /// The program keeps its database in the "data" folder of its own folder; the tests start
        /// it empty there, and work in a temporary working directory.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryWorkingDirectory()
        {
            var data = Path.Combine(AppContext.BaseDirectory, "data");
            Directory.CreateDirectory(data);
            File.Delete(Path.Combine(data, "AptDatabase.sdf"));
            var folder = Path.Combine(Path.GetTempPath(), "minevex-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }
    }
}
