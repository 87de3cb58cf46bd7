/*
 * Declares upload counts: total files and malware files.
 */
namespace MINEVEX.Core.CMC.UFH
{
    public interface IValkyrieUnkownFileUpload : IRequest
    {

        int TotalFilesCount { get; set; }
        int MalwareFilesCount { get; set; }
    }
}
