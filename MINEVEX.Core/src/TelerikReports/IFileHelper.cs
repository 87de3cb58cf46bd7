/*
 * Checks whether a file exists at a path, behind an interface.
 */
namespace MINEVEX.Core.TelerikReports
{
    public interface IFileHelper
    {
        bool IsFileExists(string filePath);
    }
}
