using System.IO;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// Defines FileHelper implementation of the IFileHelper interface. 
    /// </summary>
    public class FileHelper : IFileHelper
    {
        /// <summary>
        /// Gets value indicating whether file is exist 
        /// </summary>
        /// <param name="filePath">The path to file</param>
        /// <returns>True if the file exists; otherwise, false.</returns>
        public bool IsFileExists(string filePath)
        {
            // Returns false, without throwing, for a missing file, a bad path or a path the caller
            // cannot access.
            return File.Exists(filePath);
        }
    }
}
