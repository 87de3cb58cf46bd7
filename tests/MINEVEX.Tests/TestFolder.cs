using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MINEVEX.Tests
{
    internal static class TestFolder
    {
        /// <summary>
        /// The program keeps its database in the "data" folder of its working directory; the
        /// tests work in a temporary one.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryWorkingDirectory()
        {
            var folder = Path.Combine(Path.GetTempPath(), "minevex-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            Environment.CurrentDirectory = folder;
        }
    }
}
