/*
 * Rating entry carrying a Valkyrie verdict, as built by the Valkyrie FileRating.
 */
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Reports
{
    public class FileRatingValkyrieInfo : ItemRatingInfo
    {
        public ValkyrieVerdict CloudVerdict { get; set; }
    }
}
