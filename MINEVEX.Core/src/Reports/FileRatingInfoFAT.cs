/*
 * Rating entry whose cloud verdict is held as a plain integer.
 */
namespace MINEVEX.Core.Reports
{
    public class FileRatingInfoFAT : ItemRatingInfo
    {
        public int CloudVerdict { get; set; }
    }
}
