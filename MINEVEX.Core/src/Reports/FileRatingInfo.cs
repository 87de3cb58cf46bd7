/*
 * Rating entry that adds a CloudVerdict value to ItemRatingInfo.
 */
using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core.Reports
{
    public class FileRatingInfo : ItemRatingInfo
    {
        public CloudVerdict CloudVerdict { get; set; }
    }
}
