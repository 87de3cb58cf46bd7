/*
 * Upload totals plus the trigger; none of the three property names is in RequestBuilder's field
 * table, so none becomes an event value by itself.
 */
using MINEVEX.Core.CMC.UFH;

namespace MINEVEX.Core.CMC.Request
{
    public class ValkyrieUnkownFileUploadWithTriggerRequest : IValkyrieUnkownFileUploadWithTrigger
    {
        public int TotalFilesCount { get; set; }
        public int MalwareFilesCount { get; set; }

        public ValkyrieUnkownFileUploadTrigger UploadTrigger { get; set; }
    }
}
