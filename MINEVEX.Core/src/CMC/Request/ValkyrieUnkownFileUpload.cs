/*
 * Neither property name is in RequestBuilder's field table, so neither becomes an event value.
 */
using MINEVEX.Core.CMC.UFH;

namespace MINEVEX.Core.CMC.Request
{
    public class ValkyrieUnkownFileUpload : IValkyrieUnkownFileUpload
    {
        public int TotalFilesCount { get; set; }
        public int MalwareFilesCount { get; set; }
    }
}
